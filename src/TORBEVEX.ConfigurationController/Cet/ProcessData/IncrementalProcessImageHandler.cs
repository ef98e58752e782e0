/*
 * Works out which parts of the process image changed when a new set of CIP connections arrives, by
 * comparing it with the connections already stored in ProcessData. SetConnections runs the
 * comparison, which fills _actionLists with Added, Deleted or Modified actions keyed by device id
 * or by the DTM's own id. Only when actions exist are the new connections stored and the
 * modification manager notified. GetIncrementalProcessImage later passes the pending actions to
 * the control interface's process image handler and then empties them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Parameter.TORBEVEXParameters;
using SydaRio.DtmManager.Parameter.Types;
using TORBEVEX.CipDatatypes;
using TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings;
using TORBEVEX.ConfigurationModel.ParameterModel.ModificationManagementModel;
using TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice;
using TORBEVEX.GeneratedDataModel.CetProcessData;
using TORBEVEX.UtilityLib;
using Action = TORBEVEX.GeneratedDataModel.CetProcessData.Action;
using System.Linq.Expressions;
using System.Collections;

namespace TORBEVEX.ConfigurationController.Cet.ProcessData
{
    public class IncrementalProcessImageHandler
    {
        private readonly ConfigurationController _configurationController;
        /// <summary>
        /// Pending actions from the latest comparison. Each comparison replaces this list, even
        /// with an empty one, and GetIncrementalProcessImage clears it after use.
        /// </summary>
        private List<ActionList> _actionLists;

        public IncrementalProcessImageHandler(ConfigurationController configurationController)
        {
            _configurationController = configurationController;
        }

        public void SetConnections(List<FxmCipConnection> cipConnections)
        {
            // The comparison must run before ProcessData.SetConnections because it reads the
            // stored connections as the old state; once they are replaced, the differences can no
            // longer be found.
            var connectionsChanged = CompareCipConnections(cipConnections);

            // When nothing differs, the stored connections are kept and no change notification is
            // sent.
            if (connectionsChanged)
            {
                _configurationController.ProcessData.SetConnections(cipConnections);

                NotifyProcessImageChanged();
            }
        }

        public string GetIncrementalProcessImage()
        {
            var cetControlDtmProcessImageHandler =
                _configurationController.CetControlInterfaceHandler.GetProcessImageHandler();
            var incrementalProcessImage = cetControlDtmProcessImageHandler.GetIncrementalProcessImage(_actionLists);

            // Clearing means a second call without a new SetConnections passes an empty action
            // list.
            _actionLists.Clear();

            return incrementalProcessImage;
        }

        private void NotifyProcessImageChanged()
        {
            _configurationController.ModificationManager.InternalNotifyCetDataChanged(IncrementalModificationSource.CipProcessData);
        }

        private bool CompareCipConnections(List<FxmCipConnection> cipConnections)
        {
            // First-load case: with no stored connections and a DTM not loaded from a project, the
            // whole DTM is reported as one Added action under its own id. The per-device diff is
            // skipped, so true is returned even if the new list is empty.
            if (_configurationController.ProcessData.CipConnections.Count == 0 && !_configurationController.CetControlInterfaceHandler.DtmLoadedFromProject)
            {
                _actionLists = new List<ActionList>
                {
                    new ActionList
                    {
                        objectId = _configurationController.DtmInformationHandler.GetDtmInfo().Id,
                        Action = new List<Action>
                        {
                            new Action
                            {
                                type = ActionType.Added
                            }
                        }
                    }
                };

                return true;
            }

            var newDeviceIds = GetDeviceIds(cipConnections);

            var oldDeviceIds = GetDeviceIds(_configurationController.ProcessData.CipConnections);

            // Example: old ids [A, B] and new ids [B, C] give added [C] and deleted [A]. B goes on
            // to the signal comparison.
            var addedDeviceIds = newDeviceIds.Except(oldDeviceIds).ToList();

            var deletedDeviceIds = oldDeviceIds.Except(newDeviceIds).ToList();

            var actionLists = GetAddedActionList(addedDeviceIds);

            GetDeletedActionList(actionLists, deletedDeviceIds);

            GetModifiedActionList(cipConnections, newDeviceIds, oldDeviceIds, actionLists);

	        GetTaskModifiedActionList(cipConnections, actionLists);

            // The CXM flag is consumed here. It adds one Modified action for the DTM and is then
            // reset, so the same change is reported only once.
            if (_configurationController.ProcessData.CxmParametersChanged)
            {
                actionLists.Add(new ActionList
                {
                    objectId = _configurationController.DtmInformationHandler.GetDtmInfo().Id,
                    Action = new List<Action>
                        {
                            new Action
                            {
                                type = ActionType.Modified
                            }
                        }
                });

                _configurationController.ProcessData.CxmParametersChanged = false;
            }


            _actionLists = actionLists;

            return _actionLists.Any();
        }

		private void GetTaskModifiedActionList(List<FxmCipConnection> cipConnections, List<ActionList> actionLists)
        {
            // With no old or no new connections there is no pair of tasks to compare. Only the
            // Task of the first connection in each list is checked, so a task change on a later
            // connection does not add this action.
            if (_configurationController.ProcessData.CipConnections.Count <= 0 || cipConnections.Count <= 0)
		    {
		        return;
		    }

		    var oldTask = _configurationController.ProcessData.CipConnections[0].Task;
		    var newTask = cipConnections[0].Task;

		    if (oldTask == newTask)
            {
                return;
		    }

            actionLists.Add(new ActionList
		    {
                objectId = _configurationController.DtmInformationHandler.GetDtmInfo().Id,
			    Action = new List<Action>
                {
                    new Action
                    {
                        // Unlike the other Modified actions, this one carries ProcessImageTask as
                        // its modification id, with modificationIdSpecified set to true alongside
                        // it.
                        type = ActionType.Modified,
                        modificationId = ActionModificationId.ProcessImageTask,
                        modificationIdSpecified = true
                    }
                }
		    });
        }

        private List<ActionList> GetAddedActionList(IEnumerable<string> addedDeviceIds)
        {
            return addedDeviceIds.Select(addedDeviceId => new ActionList
            {
                objectId = addedDeviceId,
                Action = new List<Action>
                {
                    new Action
                    {
                        type = ActionType.Added
                    }
                }
            }).ToList();
        }

        private void GetDeletedActionList(List<ActionList> actionLists, IEnumerable<string> deletedDeviceIds)
        {
            actionLists.AddRange(deletedDeviceIds.Select(deletedDeviceId => new ActionList
            {
                objectId = deletedDeviceId,
                Action = new List<Action>
                {
                    new Action
                    {
                        type = ActionType.Deleted
                    }
                }
            }));
        }

        private void GetModifiedActionList(IEnumerable<FxmCipConnection> cipConnections, IEnumerable<string> newDeviceIds, IEnumerable<string> oldDeviceIds, List<ActionList> actionLists)
        {
            var intersectDeviceIds = newDeviceIds.Intersect(oldDeviceIds).ToList();

            var oldDevices = GetDeviceSignals(_configurationController.ProcessData.CipConnections, intersectDeviceIds);
            var newDevices = GetDeviceSignals(cipConnections, intersectDeviceIds);

            // A device present in both lists is reported Modified when its signals differ, or when
            // its variable-name change has not yet been reported. Because || short-circuits, the
            // variable-name check, which sets a flag, runs only when the signals match. The
            // dictionary lookup cannot miss, because GetDeviceSignals creates a key for every
            // shared id.
            actionLists.AddRange(
                newDevices.Where(
                    newDevice =>
                        IsDeviceSignalsModified(oldDevices[newDevice.Key], newDevice.Value) ||
                        IsVariableNameModified(newDevice.Key)).Select(newDevice => new ActionList
                        {
                            objectId = newDevice.Key,
                            Action = new List<Action>
                            {
                                new Action
                                {
                                    type = ActionType.Modified
                                }
                            }
                        }));
        }

        /// <summary>
        /// Reports a variable-name change once per slave device. The first call for a device whose
        /// flag is unset sets the flag and returns true; later calls find the flag set and return
        /// false. An id matching no slave device returns false.
        /// </summary>
        private bool IsVariableNameModified(string deviceId)
        {
            IEnumerable<SlaveDeviceModel> slaveDevices = _configurationController.ConfigurationModel.TopologyConfiguration.SlaveDevices;
            foreach (var slaveDevice in slaveDevices)
            {
                if (slaveDevice.DeviceInfo.Id.Equals(deviceId))
                {
                    if (slaveDevice.IoModel.NotifiedSystemModifiedVariableName)
                    {
                        break;
                    }else
                    {
                        slaveDevice.IoModel.NotifiedSystemModifiedVariableName = true;
                        return true;
                    }
                }
            }

            return false;
        }

        private bool IsDeviceSignalsModified(List<FxmAssemblyMember> oldDeviceSignals, List<FxmAssemblyMember> newDeviceSignals)
        {
            // Different counts already mean a change. Otherwise identifiers are compared, and
            // Intersect drops duplicates. For example, new [A, C] against old [A, B] gives [A],
            // and 1 ≠ 2 counts as a change. Duplicate identifiers in the new list also end up
            // here.
            if (oldDeviceSignals.Count != newDeviceSignals.Count)
            {
                return true;
            }

            var oldDeviceSignalIds = oldDeviceSignals.Select(oldDeviceSignal => oldDeviceSignal.Definition.Identifier).ToList();
            var newDeviceSignalIds = newDeviceSignals.Select(newDeviceSignal => newDeviceSignal.Definition.Identifier).ToList();
            var intersectDeviceSignalIds = newDeviceSignalIds.Intersect(oldDeviceSignalIds).ToList();

            if (intersectDeviceSignalIds.Count != newDeviceSignalIds.Count)
            {
                return true;
            }

            // With the same identifier set, a change remains if any identifier's Definition
            // differs between old and new. FirstOrDefault takes the first member with that
            // identifier on each side.
            return (from id in newDeviceSignalIds
                let oldDeviceSignal = oldDeviceSignals.FirstOrDefault(signal => signal.Definition.Identifier == id)
                let newDeviceSignal = newDeviceSignals.FirstOrDefault(signal => signal.Definition.Identifier == id)
                where !newDeviceSignal.Definition.Equals(oldDeviceSignal.Definition)
                select oldDeviceSignal).Any();
        }

        private List<string> GetDeviceIds(IEnumerable<FxmCipConnection> cipConnections)
        {
            // Union removes duplicates, so a device named by several assemblies or connections is
            // listed once. For example, input [A, B] and output [B, C] give [A, B, C].
            var deviceIds = new List<string>();

            foreach (var connection in cipConnections)
            {
                if (connection.InputAssembly != null)
                {
                    deviceIds = deviceIds.Union(connection.InputAssembly.DeviceIds).ToList();
                }

                if (connection.OutputAssembly != null)
                {
                    deviceIds = deviceIds.Union(connection.OutputAssembly.DeviceIds).ToList();
                }
            }

            return deviceIds;
        }

        private Dictionary<string, List<FxmAssemblyMember>> GetDeviceSignals(IEnumerable<FxmCipConnection> cipConnections, List<string> intersectDeviceIds)
        {
            // Every shared id starts with an empty list, so a device with no device-data members
            // still has an entry. Only members flagged IsDeviceData and belonging to a shared id
            // are collected, from input and output assemblies alike.
            var deviceSignals = intersectDeviceIds.ToDictionary(deviceId => deviceId, deviceId => new List<FxmAssemblyMember>());

            foreach (var connection in cipConnections)
            {
                if (connection.InputAssembly != null)
                {
                    foreach (var member in connection.InputAssembly.Members)
                    {
                        if (member.IsDeviceData && intersectDeviceIds.Contains(member.DeviceId))
                        {
                            deviceSignals[member.DeviceId].Add(member);
                        }
                    }
                }

                if (connection.OutputAssembly != null)
                {
                    foreach (var member in connection.OutputAssembly.Members)
                    {
                        if (member.IsDeviceData && intersectDeviceIds.Contains(member.DeviceId))
                        {
                            deviceSignals[member.DeviceId].Add(member);
                        }
                    }
                }
            }

            return deviceSignals;
        }
    }
}

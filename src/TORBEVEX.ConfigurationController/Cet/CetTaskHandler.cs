/*
 * Keeps the PLC task definitions of an Ethernet I/O parameter model in step with task descriptions
 * passed in and out as ParameterGroup records. Each task is a child group of the "GroupTask" root
 * group in the model's working copy, and its parameters are named by a field name plus the task
 * name. InitializeTask builds the root group, a default task and the "ParameterTask" and
 * "StartingMode" enumerations. SetAvailableTasks, CreateTask, UpdateTask and DeleteTask then add,
 * change and remove task groups, and UpdateCurrentTask rebuilds the task selection list. The
 * current task is read back through the model's actual parameters, and two lists collect added and
 * pre-deleted task names until ClearCachedTaskInfo empties them.
 */
namespace TORBEVEX.ConfigurationController.Cet
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using ConfigurationDataTypes;
	using ConfigurationModel.ParameterModel.GeneralSettings.EthernetIoSettings;
	using GeneratedDataModel.CetDtmInformation;
	using SydaRio.DtmManager.Globalization;
	using SydaRio.DtmManager.Parameter;
	using SydaRio.DtmManager.Parameter.Groups;
	using SydaRio.DtmManager.Parameter.ParameterAccess;
	using SydaRio.DtmManager.Parameter.Rules;
	using SydaRio.DtmManager.Parameter.Types;
	using UtilityLib;

	public class CetTaskHandler
	{
		/// <summary>
		/// Every task built here gets this holdup time, and CreateHoldupTime uses it as the upper
		/// bound of the holdup parameter, not as its default (which is 200).
		/// </summary>
		private const ushort DefaultHoldupTime = 4999;

		/// <summary>
		/// Model whose working copy holds the task groups and the selection parameters, taken from
		/// the EIP network settings once at construction.
		/// </summary>
		private readonly EthernetIoModel _ethernetIoModel;
		/// <summary>
		/// Filled only by the public CreateTask, including the calls SetAvailableTasks and
		/// UpdateTask make through it; emptied only by ClearCachedTaskInfo.
		/// </summary>
		private readonly List<string> _newAddedTasks;
		/// <summary>
		/// Filled only by PreDeleteTask; DeleteTask removes groups without recording them here.
		/// </summary>
		private readonly List<string> _deletedTasks;

		/// <summary>
		/// Returns the live list, so callers see later additions and can change it themselves.
		/// </summary>
		public List<string> NewAddedTasks => _newAddedTasks;

		public List<string> DeletedTasks => _deletedTasks;

		public CetTaskHandler(ConfigurationModel.ParameterModel.ConfigurationParameterModel parameterModel)
		{
			_newAddedTasks = new List<string>();
			_deletedTasks = new List<string>();

			_ethernetIoModel = parameterModel.EipNetworkSettings.GetEthernetIoModel();
		}

		/// <summary>
		/// The order matters: the root group must exist before the default task (cyclic, 20 ms
		/// period, 250 ms watchdog) is added under it, and the selection enumeration is built after
		/// that from the root group's children.
		/// </summary>
		public void InitializeTask()
		{
			var rootGroup = CreateTaskRootGroup();

			var defaultTask = new PlcTask
			{
				Name = PlcTaskType.PlcTask.ToString(),
				IsCyclic = true,
				Period = 20,
				WatchDog = 250,
				Holduptime = DefaultHoldupTime
			};

			CreateTask(defaultTask, rootGroup);

			_ethernetIoModel.CommitChanges();

			CreateOrUpdateCurrentTaskParameter(PlcTaskType.PlcTask.ToString());
			CreateStartingModeParameter();
		}

		/// <summary>
		/// Task selection is read from the working copy, the other values through
		/// GetActualParameter; a parameter that is missing or of another type counts as clean, and
		/// any single dirty one makes the result true.
		/// </summary>
		public bool IsCurrentTaskInfoDirty()
		{
			var taskParameter =
				_ethernetIoModel.GetWorkingCopy()
					.ParameterAccess.GetParameter("ParameterTask") as EnumerationOfflineParameter;
			var startingModeParameter =
				_ethernetIoModel.GetActualParameter("StartingMode") as
					EnumerationOfflineParameter;
			var periodParameter =
				_ethernetIoModel.GetActualParameter("Period") as IntOfflineParameter;
			var watchDogParameter =
				_ethernetIoModel.GetActualParameter("Watchdog") as IntOfflineParameter;
			var holduptimeParameter =
				_ethernetIoModel.GetActualParameter("ParameterHoldUpTime") as IntOfflineParameter;
			var isCyclicParameter =
				_ethernetIoModel.GetActualParameter("IsCyclic") as BoolOfflineParameter;
			var rpiT2O = _ethernetIoModel.GetActualParameter("ParameterRpiT2O") as IntOfflineParameter;
			var rpiO2T = _ethernetIoModel.GetActualParameter("ParameterRpiO2T") as IntOfflineParameter;

			return taskParameter != null && taskParameter.IsDirty ||
			       startingModeParameter != null && startingModeParameter.IsDirty ||
			       periodParameter != null && periodParameter.IsDirty ||
			       watchDogParameter != null && watchDogParameter.IsDirty ||
			       holduptimeParameter != null && holduptimeParameter.IsDirty ||
			       isCyclicParameter != null && isCyclicParameter.IsDirty ||
			       rpiT2O != null && rpiT2O.IsDirty ||
			       rpiO2T != null && rpiO2T.IsDirty;
		}

		/// <summary>
		/// Rebuilds the selection list against the current groups, then commits the working copy.
		/// </summary>
		public void UpdateCurrentSelectedTaskForPersistence()
		{
			UpdateCurrentTask();
			_ethernetIoModel.CommitChanges();
		}

		/// <summary>
		/// Matches existing child group ids against incoming ParameterGroup.value names. Example:
		/// existing {A, B}, incoming {B, C}: B is updated, C is created and recorded in
		/// NewAddedTasks, A is removed. An empty list returns at once, so it never deletes all
		/// tasks. Each incoming group needs IsCyclic, Period and Watchdog values that parse as bool
		/// and ushort, or the call throws.
		/// </summary>
		public void SetAvailableTasks(List<ParameterGroup> taskGroups)
		{
			if (taskGroups.Count == 0)
			{
				return;
			}

			// Assumes InitializeTask has already created the root group; a missing one throws on
			// the next line.
			var taskRootGroup = _ethernetIoModel.GetWorkingCopy().GroupAccess.GetGroup("GroupTask");
			var existedTaskGroups = taskRootGroup.GroupAccess.GetGroups();
			var existedTasks =
				existedTaskGroups.Select(existedTaskGroup => existedTaskGroup.Id).ToList();
			var updatedTasks = taskGroups.Select(taskGroup => taskGroup.value).ToList();
			var interSectTasks = existedTasks.Intersect(updatedTasks).ToList();

			// Holduptime is set, but UpdateSpecificTask writes only IsCyclic, Period and Watchdog,
			// so an existing task's holdup is left as it is.
			foreach (var plcTask in from name in interSectTasks
				let taskGroup = taskGroups.FirstOrDefault(g => g.value == name)
				let plcTask = new PlcTask
				{
					Name = name,
					IsCyclic = bool.Parse(taskGroup.Parameter.FirstOrDefault(parameter => parameter.id == "IsCyclic").value),
					Period = ushort.Parse(taskGroup.Parameter.FirstOrDefault(parameter => parameter.id == "Period").value),
					WatchDog = ushort.Parse(taskGroup.Parameter.FirstOrDefault(parameter => parameter.id == "Watchdog").value),
					Holduptime = DefaultHoldupTime
				}
				select plcTask)
			{
				UpdateSpecificTask(plcTask, taskRootGroup);
			}

			// Except yields distinct names, so a name repeated in the input is created only once.
			var newAddedTasks = updatedTasks.Except(interSectTasks).ToList();

			foreach (var name in newAddedTasks)
			{
				var taskGroup = taskGroups.FirstOrDefault(group => group.value == name);
				CreateTask(taskGroup);
			}

			var deletedTasks = existedTasks.Except(interSectTasks).ToList();

			foreach (var deletedTask in deletedTasks)
			{
				DeleteTask(deletedTask);
			}

			// Runs last so the selection list includes new groups and drops deleted ones.
			UpdateCurrentTask();
		}

		/// <summary>
		/// When the current task can't be read (GetCurrentTask returns null), the list is rebuilt
		/// with the default name. Otherwise the current name is kept if a group with that id still
		/// exists, and replaced by the default name if not. Nothing happens if the root group is
		/// missing.
		/// </summary>
		public void UpdateCurrentTask()
		{
			var currentTask = GetCurrentTask();

			if (currentTask == null)
			{
				CreateOrUpdateCurrentTaskParameter(PlcTaskType.PlcTask.ToString());
				return;
			}

			var taskRootGroup = _ethernetIoModel.GetWorkingCopy().GroupAccess.GetGroup("GroupTask");
			if (taskRootGroup != null)
			{
				var taskGroups = taskRootGroup.GroupAccess.GetGroups();
				var taskIds = taskGroups.Select(taskGroup => taskGroup.Id).ToList();
				var selectedTaskName = taskIds.Contains(currentTask.Name) ? currentTask.Name : PlcTaskType.PlcTask.ToString();
				CreateOrUpdateCurrentTaskParameter(selectedTaskName);
			}
		}

		/// <summary>
		/// Produces one locked ParameterGroup per child group. bool.ToString gives "True" or
		/// "False", which bool.Parse accepts, and the numbers use invariant text, so the result can
		/// be fed back into SetAvailableTasks.
		/// </summary>
		public List<ParameterGroup> GetAvailableTasks()
		{
			var taskRootGroup = _ethernetIoModel.GetWorkingCopy().GroupAccess.GetGroup("GroupTask");
			var taskGroups = taskRootGroup.GroupAccess.GetGroups();
			return taskGroups.Select(parameterGroup => new {parameterGroup, taskInfo = GetSpecificTask(parameterGroup.Id)})
					.Select(
						@t =>
							new ParameterGroup
							{
								id = ParameterGroupID.Task,
								value = t.parameterGroup.Id,
								valueSpecified = true,
								Parameter = new List<Parameter>
								{
									new Parameter {id = "IsCyclic", lockedForChanges = true, value = t.taskInfo.IsCyclic.ToString()},
									new Parameter
									{
										id = "Period",
										lockedForChanges = true,
										value = t.taskInfo.Period.ToString(CultureInfo.InvariantCulture)
									},
									new Parameter
									{
										id = "Watchdog",
										lockedForChanges = true,
										value = t.taskInfo.WatchDog.ToString(CultureInfo.InvariantCulture)
									}
								}
							}).ToList();
		}

		/// <summary>
		/// Each value is optional, and a field whose parameter is missing keeps its default.
		/// IsCyclic is first taken from the StartingMode entry value (a numeric 0 gives false, any
		/// other number true) and then replaced by the IsCyclic parameter when that exists. In the
		/// default unchecked context the ushort casts wrap, so 70000 becomes 4464.
		/// </summary>
		public PlcTask GetCurrentTask()
		{
			try
			{
				var currentTask = new PlcTask();

				var taskParameter = _ethernetIoModel.GetActualParameter("ParameterTask") as EnumerationOfflineParameter;
				if (taskParameter != null)
				{
					currentTask.Name = taskParameter.SelectedEntry.Caption.ConstantValue;
				}

				var startingModeParameter = _ethernetIoModel.GetActualParameter("StartingMode") as EnumerationOfflineParameter;
				if (startingModeParameter != null)
				{
					currentTask.IsCyclic = Convert.ToBoolean(startingModeParameter.SelectedEntry.Value);
				}

				var periodParameter = _ethernetIoModel.GetActualParameter("Period") as IntOfflineParameter;
				if (periodParameter != null)
				{
					currentTask.Period = (ushort)periodParameter.Value;
				}

				var watchDogParameter = _ethernetIoModel.GetActualParameter("Watchdog") as IntOfflineParameter;
				if (watchDogParameter != null)
				{
					currentTask.WatchDog = (ushort)watchDogParameter.Value;
				}

				var holdupTimeParameter = _ethernetIoModel.GetActualParameter("ParameterHoldUpTime") as IntOfflineParameter;
				if (holdupTimeParameter != null)
				{
					currentTask.Holduptime = (ushort)holdupTimeParameter.Value;
				}

				var isCyclicParameter = _ethernetIoModel.GetActualParameter("IsCyclic") as BoolOfflineParameter;
				if (isCyclicParameter != null)
				{
					currentTask.IsCyclic = isCyclicParameter.Value;
				}

				var rpiT2O = _ethernetIoModel.GetActualParameter("ParameterRpiT2O") as IntOfflineParameter;
				if (rpiT2O != null)
				{
					currentTask.RpiT2O = new Rpi
					{
						Value = rpiT2O.Value,
						DefaultValue = rpiT2O.DefaultValue,
						MinValue = rpiT2O.MinimumValue,
						MaxValue = rpiT2O.MaximumValue,
						IsT2O = true
					};
				}

				var rpiO2T = _ethernetIoModel.GetActualParameter("ParameterRpiO2T") as IntOfflineParameter;
				if (rpiO2T != null)
				{
					currentTask.RpiO2T = new Rpi
					{
						Value = rpiO2T.Value,
						DefaultValue = rpiO2T.DefaultValue,
						MinValue = rpiO2T.MinimumValue,
						MaxValue = rpiO2T.MaximumValue,
						IsT2O = false
					};
				}

				return currentTask;
			}
			catch (Exception)
			{
				// Any exception, such as an enumeration with no selected entry, turns into null,
				// and UpdateCurrentTask treats null as no current task.
				return null;
			}
		}

		/// <summary>
		/// Affects only the two name lists; the model's groups are left untouched.
		/// </summary>
		public void ClearCachedTaskInfo()
		{
			_deletedTasks.Clear();
			_newAddedTasks.Clear();
		}

		/// <summary>
		/// Only records the name; the task group stays in the model until DeleteTask is called.
		/// </summary>
		public void PreDeleteTask(string taskName)
		{
			_deletedTasks.Add(taskName);
		}

		/// <summary>
		/// The named group must exist under the root group, because DeleteSpecificTask dereferences
		/// it directly.
		/// </summary>
		public void DeleteTask(string taskName)
		{
			var taskRootGroup = _ethernetIoModel.GetWorkingCopy().GroupAccess.GetGroup("GroupTask");
			DeleteSpecificTask(taskName, taskRootGroup);
		}

		/// <summary>
		/// The name is recorded before the group is created, so it stays in NewAddedTasks even if
		/// creation throws.
		/// </summary>
		public void CreateTask(ParameterGroup taskGroup)
		{
			_newAddedTasks.Add(taskGroup.value);
			var taskRootGroup = _ethernetIoModel.GetWorkingCopy().GroupAccess.GetGroup("GroupTask");
			var plcTask = GetPlcTaskFromTaskGroup(taskGroup);

			CreateTask(plcTask, taskRootGroup);
		}

		/// <summary>
		/// Acts as an upsert: an unknown name is created and recorded as new, a known one has its
		/// three editable values overwritten.
		/// </summary>
		public void UpdateTask(ParameterGroup updatedTaskGroup)
		{
			var taskRootGroup = _ethernetIoModel.GetWorkingCopy().GroupAccess.GetGroup("GroupTask");

			var updatedPlcTask = GetPlcTaskFromTaskGroup(updatedTaskGroup);
			var taskName = updatedPlcTask.Name;

			var currentParameterGroup = taskRootGroup.GroupAccess.GetGroup(taskName);

			if (currentParameterGroup == null)
			{
				CreateTask(updatedTaskGroup);
			}
			else
			{
				UpdateSpecificTask(updatedPlcTask, taskRootGroup);
			}
		}

		/// <summary>
		/// Holduptime always falls back to the default constant, because incoming groups carry no
		/// holdup value. A missing IsCyclic, Period or Watchdog entry, or one that can't be parsed,
		/// throws.
		/// </summary>
		private PlcTask GetPlcTaskFromTaskGroup(ParameterGroup taskGroup)
		{
			return new PlcTask
			{
				Name = taskGroup.value,
				IsCyclic = bool.Parse(taskGroup.Parameter.FirstOrDefault(parameter => parameter.id == "IsCyclic").value),
				Period = ushort.Parse(taskGroup.Parameter.FirstOrDefault(parameter => parameter.id == "Period").value),
				WatchDog = ushort.Parse(taskGroup.Parameter.FirstOrDefault(parameter => parameter.id == "Watchdog").value),
				Holduptime = DefaultHoldupTime
			};
		}

		/// <summary>
		/// The value is passed as text and the shared ParameterProvider converts it to the
		/// parameter's type.
		/// </summary>
		private void SetTaskParameterValue(IParameterGroup taskGroup, string parameterId, string value)
		{
			var parameter = taskGroup.ParameterAccess.GetParameter(parameterId);
			ParameterProvider.Instance.SetValue(ref parameter, value);
		}

		/// <summary>
		/// Rules are switched off while the task's parameters and then its group are removed, and
		/// switched back on afterwards.
		/// </summary>
		private void DeleteSpecificTask(string taskName, IParameterGroup taskRootGroup)
		{
			_ethernetIoModel.EnableRules(EnableRulesFlags.Disable);
			var task = taskRootGroup.GroupAccess.GetGroup(taskName);
			foreach (var parameterId in task.ParameterIds)
			{
				task.ParameterAccess.RemoveParameter(parameterId);
			}

			_ethernetIoModel.GetWorkingCopy().GroupAccess.RemoveGroup(taskName);
			_ethernetIoModel.EnableRules(EnableRulesFlags.Enable);
		}

		/// <summary>
		/// An unknown task is ignored. Parameter ids carry the task name as a suffix, e.g.
		/// "PeriodT1" for task T1, matching what CreateTask produced.
		/// </summary>
		private void UpdateSpecificTask(PlcTask plcTask, IParameterGroup taskRootGroup)
		{
			var taskName = plcTask.Name;
			var task = taskRootGroup.GroupAccess.GetGroup(taskName);

			if (task == null)
			{
				return;
			}

			SetTaskParameterValue(task, $"IsCyclic{taskName}", plcTask.IsCyclic.ToString(CultureInfo.InvariantCulture));
			SetTaskParameterValue(task, $"Period{taskName}", plcTask.Period.ToString(CultureInfo.InvariantCulture));
			SetTaskParameterValue(task, $"Watchdog{taskName}", plcTask.WatchDog.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Rules are switched off so the six parameters can be added one by one and switched on
		/// once all exist. A task named T1 gets IsCyclicT1, PeriodT1, WatchdogT1,
		/// ParameterRpiT2OT1, ParameterRpiO2TT1 and ParameterHoldUpTimeT1. An empty name gets an
		/// empty label.
		/// </summary>
		private void CreateTask(PlcTask plcTask, IParameterGroup rootTaskGroup)
		{
			_ethernetIoModel.EnableRules(EnableRulesFlags.Disable);
			var taskGroup = _ethernetIoModel.GetWorkingCopy().GroupAccess.CreateGroup(rootTaskGroup.Id, plcTask.Name);
			taskGroup.Label = string.IsNullOrEmpty(plcTask.Name) ? new ResourceToken(string.Empty) : new ResourceToken(plcTask.Name);
			CreateTaskMode(taskGroup, plcTask.IsCyclic);
			CreatePeriodTime(taskGroup, plcTask.Period);
			CreateWatchDog(taskGroup, plcTask.WatchDog);
			CreateRpiT2OParameter(taskGroup);
			CreateRpiO2TParameter(taskGroup);
			CreateHoldupTime(taskGroup, plcTask.Holduptime);
			_ethernetIoModel.EnableRules(EnableRulesFlags.Enable);
		}

		/// <summary>
		/// Reads a single task's values from its own group. RPI values are not read, and any
		/// parameter that is missing or of another type leaves its field at zero or false.
		/// </summary>
		private PlcTask GetSpecificTask(string taskName)
		{
			var plcTask = new PlcTask { Name = taskName };

			var taskGroup = _ethernetIoModel.GetWorkingCopy().GroupAccess.GetGroup(taskName);

			if (taskGroup.ParameterAccess.GetParameter($"Period{taskName}") is IntOfflineParameter periodParameter)
			{
				plcTask.Period = (ushort)periodParameter.Value;
			}

			if (taskGroup.ParameterAccess.GetParameter($"Watchdog{taskName}") is IntOfflineParameter watchdogParameter)
			{
				plcTask.WatchDog = (ushort)watchdogParameter.Value;
			}

			if (taskGroup.ParameterAccess.GetParameter($"ParameterHoldUpTime{taskName}") is IntOfflineParameter holdUpTimeParameter)
			{
				plcTask.Holduptime = (ushort)holdUpTimeParameter.Value;
			}

			if (taskGroup.ParameterAccess.GetParameter($"IsCyclic{taskName}") is BoolOfflineParameter isCyclicParameter)
			{
				plcTask.IsCyclic = isCyclicParameter.Value;
			}

			return plcTask;
		}

		/// <summary>
		/// Entries are numbered from 0 in the order the groups come back, use the group label as
		/// caption and carry the group id in Tag. Example: groups A, B, C with "B" selected gives
		/// value 1.
		/// </summary>
		private void CreateOrUpdateCurrentTaskParameter(string selectedTaskName)
		{
			var entries = new List<EnumerationEntry>();
			var taskRootGroup = _ethernetIoModel.GetWorkingCopy().GroupAccess.GetGroup("GroupTask");
			if (taskRootGroup != null)
			{
				var i = 0;
				foreach (var taskGroup in taskRootGroup.GroupAccess.GetGroups())
				{
					var entry = new EnumerationEntry(i, taskGroup.Label) { Tag = taskGroup.Id };

					entries.Add(entry);
					i++;
				}
			}

			var taskParameter = _ethernetIoModel.GetWorkingCopy().ParameterAccess.GetParameter("ParameterTask") as EnumerationOfflineParameter;

			if (taskParameter == null)
			{
				// On first creation the first group is the default (null if there are none), and
				// selectedTaskName is not used.
				_ethernetIoModel.AddEnumParameter("ParameterTask", new ResourceToken("", "CONFIG_ETHERNET_IO_TASK"), entries, entries.Count > 0 ? entries[0] : null, new ResourceToken("", "UNIT_EMPTY"), true);
			}
			else
			{
				taskParameter.Entries = entries;
				// When no group id equals selectedTaskName, the first task is selected, as on first
				// creation.
				taskParameter.Value = entries.Count > 0 ? (entries.FirstOrDefault(entry => (string)entry.Tag == selectedTaskName) ?? entries[0]).Value : 0;
			}
		}

		/// <summary>
		/// Two entries, auto as 0 and manual as 1, with auto as the default.
		/// </summary>
		private void CreateStartingModeParameter()
		{
			var entries = new List<EnumerationEntry>();
			var cyclicEntry = new EnumerationEntry(0, new ResourceToken("", "CONFIG_TASK_AUTO"));
			var acyclicEntry = new EnumerationEntry(1, new ResourceToken("", "CONFIG_TASK_MANUAL"));
			entries.Add(cyclicEntry);
			entries.Add(acyclicEntry);
			_ethernetIoModel.AddEnumParameter("StartingMode", new ResourceToken("", "CONFIG_TASK_STARTING_MODE"), entries, cyclicEntry, new ResourceToken(string.Empty), true);
		}

		/// <summary>
		/// Every other lookup in this class finds the task groups under this "GroupTask" id.
		/// </summary>
		private IParameterGroup CreateTaskRootGroup()
		{
			return _ethernetIoModel.CreateGroup("GroupTask", new ResourceToken("GroupTask"));
		}

		/// <summary>
		/// The task mode goes in as the default value; if AddParameter returns another type, the
		/// group is left without this setting.
		/// </summary>
		private void CreateTaskMode(IParameterGroup parameterGroup, bool taskMode)
		{
			var parameter =
				parameterGroup.ParameterAccess.AddParameter(
					$"IsCyclic{parameterGroup.Id}",
					typeof (BoolOfflineParameter).Name) as BoolOfflineParameter;

			if (parameter == null)
			{
				return;
			}

			parameter.DefaultValue = taskMode;
			parameter.Unit = new ResourceToken(string.Empty);
			parameter.Label = new ResourceToken(string.Empty);
		}

		/// <summary>
		/// The bounds span the whole int range, so this parameter sets no limit of its own on the
		/// period.
		/// </summary>
		private void CreatePeriodTime(IParameterGroup parameterGroup, ushort periodTime)
		{
			var parameter =
				parameterGroup.ParameterAccess.AddParameter($"Period{parameterGroup.Id}",
					typeof(IntOfflineParameter).Name) as IntOfflineParameter;

			if (parameter == null)
			{
				return;
			}

			parameter.DefaultValue = periodTime;
			parameter.Unit = new ResourceToken("", "CONFIG_UNIT_MS");
			parameter.MaximumValue = int.MaxValue;
			parameter.MinimumValue = int.MinValue;
			parameter.Label = new ResourceToken(string.Empty);

		}

		/// <summary>
		/// Same setup as the period: the given value is the default, the unit is milliseconds and
		/// the bounds are unlimited.
		/// </summary>
		private void CreateWatchDog(IParameterGroup parameterGroup, ushort watchDog)
		{
			var parameter =
				parameterGroup.ParameterAccess.AddParameter($"Watchdog{parameterGroup.Id}",
					typeof(IntOfflineParameter).Name) as IntOfflineParameter;

			if (parameter == null)
			{
				return;
			}

			parameter.DefaultValue = watchDog;
			parameter.Unit = new ResourceToken("", "CONFIG_UNIT_MS");
			parameter.MaximumValue = int.MaxValue;
			parameter.MinimumValue = int.MinValue;
			parameter.Label = new ResourceToken(string.Empty);
		}

		/// <summary>
		/// Read-only with a default of 0. The alias equals the plain id that GetCurrentTask and
		/// IsCurrentTaskInfoDirty ask the model for.
		/// </summary>
		private void CreateRpiT2OParameter(IParameterGroup parameterGroup)
		{
			var parameter =
				parameterGroup.ParameterAccess.AddParameter($"ParameterRpiT2O{parameterGroup.Id}",
					typeof(IntOfflineParameter).Name) as IntOfflineParameter;

			if (parameter == null)
			{
				return;
			}

			parameter.DefaultValue = 0;
			parameter.Unit = new ResourceToken("", "CONFIG_UNIT_MS");
			parameter.Label = new ResourceToken("", "CONFIG_ETHERNET_IO_PRIT2O");
			parameter.MaximumValue = int.MaxValue;
			parameter.MinimumValue = int.MinValue;
			parameter.IsEditable = false;
			parameter.Alias = "ParameterRpiT2O";
		}

		/// <summary>
		/// Mirrors the T2O parameter with its own label and alias.
		/// </summary>
		private void CreateRpiO2TParameter(IParameterGroup parameterGroup)
		{
			var parameter =
				parameterGroup.ParameterAccess.AddParameter($"ParameterRpiO2T{parameterGroup.Id}",
					typeof(IntOfflineParameter).Name) as IntOfflineParameter;

			if (parameter == null)
			{
				return;
			}

			parameter.DefaultValue = 0;
			parameter.Unit = new ResourceToken("", "CONFIG_UNIT_MS");
			parameter.Label = new ResourceToken("", "CONFIG_ETHERNET_IO_PRIO2T");
			parameter.MaximumValue = int.MaxValue;
			parameter.MinimumValue = int.MinValue;
			parameter.IsEditable = false;
			parameter.Alias = "ParameterRpiO2T";
		}

		/// <summary>
		/// Defaults to 200, is capped at the given holdup time (4999 for every task built here)
		/// and, unlike the RPI parameters, stays editable.
		/// </summary>
		private void CreateHoldupTime(IParameterGroup parameterGroup, ushort holdupTime)
		{
			var parameter =
				parameterGroup.ParameterAccess.AddParameter($"ParameterHoldUpTime{parameterGroup.Id}",
					typeof(IntOfflineParameter).Name) as IntOfflineParameter;

			if (parameter != null)
			{
				parameter.DefaultValue = 200;
				parameter.MaximumValue = holdupTime;
				parameter.Unit = new ResourceToken("", "CONFIG_UNIT_MS");
				parameter.MinimumValue = int.MinValue;
				parameter.IsEditable = true;
				parameter.Alias = "ParameterHoldUpTime";
				parameter.Label = new ResourceToken("", "CONFIG_ETHERNET_IO_HOLD_UP_TIME");
			}
		}
	}
}

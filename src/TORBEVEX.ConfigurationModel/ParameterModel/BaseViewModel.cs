using System.Collections.Generic;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Groups;
using SydaRio.DtmManager.Parameter.Types;

namespace TORBEVEX.ConfigurationModel.ParameterModel
{
    /// <summary>
    /// Base of the configuration's sub-models: a parameter model (working copy, commit/undo, dirty and validity,
    /// rules) with an id and helpers that add a parameter to the root with the given default, which becomes its value on Initialize (or ApplyDefaultValue).
    /// </summary>
    public class BaseViewModel : SydaRio.DtmManager.Parameter.ParameterModel
    {
        /// <summary>The enumeration whose selected entry's Tag is the id of the selected task group.</summary>
        private const string ParameterTaskId = "ParameterTask";

        public BaseViewModel(string id)
        {
            Id = id;
        }

        public string Id { get; }

        /// <param name="isEditable">Whether the user may edit the value.</param>
        public EnumerationOfflineParameter AddEnumParameter(string id, ResourceToken label, List<EnumerationEntry> entries, EnumerationEntry defaultEntry, ResourceToken unit, bool isEditable = true)
        {
            var parameter = Describe(new EnumerationOfflineParameter(id) { Entries = entries }, label, unit, isEditable);
            if (defaultEntry != null)
            {
                parameter.DefaultValue = defaultEntry.Value;
            }

            return AddParameter(parameter);
        }

        public StringOfflineParameter AddStringParameter(string id, ResourceToken label, string defaultValue, ResourceToken unit, bool isEditable)
        {
            return AddParameter(Describe(new StringOfflineParameter(id) { DefaultValue = defaultValue }, label, unit, isEditable));
        }

        public IntOfflineParameter AddIntParameter(string id, ResourceToken label, int defaultValue, ResourceToken unit, bool isEditable)
        {
            return AddParameter(Describe(new IntOfflineParameter(id) { DefaultValue = defaultValue }, label, unit, isEditable));
        }

        public UIntOfflineParameter AddUIntParameter(string id, ResourceToken label, uint defaultValue, ResourceToken unit)
        {
            return AddParameter(Describe(new UIntOfflineParameter(id) { DefaultValue = defaultValue }, label, unit, true));
        }

        /// <summary>The working group of the task selected in <paramref name="parameterTask"/>, or null.</summary>
        public IParameterGroup GetSelectedTaskGroup(EnumerationOfflineParameter parameterTask)
        {
            return parameterTask?.SelectedEntry?.Tag is string groupId ? GetGroup(groupId) : null;
        }

        /// <summary>
        /// Resolves a name against the selected task: the task group's parameter <paramref name="name"/> + task
        /// id, else the one whose alias is <paramref name="name"/>; without such a parameter, the model's
        /// parameter <paramref name="name"/> (working copy), or null.
        /// </summary>
        public IParameter GetActualParameter(string name)
        {
            var taskGroup = GetSelectedTaskGroup(GetParameter(ParameterTaskId) as EnumerationOfflineParameter);
            return taskGroup?.ParameterAccess.GetParameter(name + taskGroup.Id)
                ?? taskGroup?.ParameterAccess.GetParameter(name)
                ?? GetParameter(name);
        }

        protected static T Describe<T>(T parameter, ResourceToken label, ResourceToken unit, bool isEditable)
            where T : ParameterCore
        {
            parameter.Label = label;
            parameter.Unit = unit;
            parameter.IsEditable = isEditable;
            return parameter;
        }
    }
}

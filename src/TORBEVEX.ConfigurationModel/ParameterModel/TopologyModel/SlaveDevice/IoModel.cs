using System.Collections.Generic;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Types;
using TORBEVEX.ConfigurationModel.Common;
using TORBEVEX.UtilityLib;

namespace TORBEVEX.ConfigurationModel.ParameterModel.TopologyModel.SlaveDevice
{
    /// <summary>
    /// The IO naming page of a slave device (view id = <see cref="BaseViewModel.Id"/>): the structure (type) name
    /// of the device's variable, the variable name, the default variable name and the import mode. The parameter
    /// ids are the names below followed by the id.
    /// </summary>
    public class IoModel : BaseViewModel
    {
        /// <summary>Names are IEC identifiers of at most 32 characters.</summary>
        private const int MaximumNameLength = 32;

        /// <summary>The structure name is the default name with this prefix.</summary>
        private const string StructureNamePrefix = "T_";

        public IoModel(string id)
            : base(id)
        {
            var unit = new ResourceToken(string.Empty);
            AddStringParameter(StructureNameId, new ResourceToken(string.Empty, "CONFIG_IO_STRUCTURE_NAME"), string.Empty, unit, false).MaximumLength = MaximumNameLength;
            AddStringParameter(VariableNameId, new ResourceToken(string.Empty, "CONFIG_IO_VARIABLE_NAME"), string.Empty, unit, true).MaximumLength = MaximumNameLength;
            AddStringParameter(DefaultNameId, new ResourceToken(string.Empty, "CONFIG_IO_DEFAULT_NAME"), string.Empty, unit, true);
            var offline = new EnumerationEntry((int)ImportMode.OfflineMode, new ResourceToken(ImportMode.OfflineMode.ToString()));
            AddEnumParameter(ImportModeId, new ResourceToken(string.Empty, "CONFIG_IO_IMPORT_MODE"), new List<EnumerationEntry> { offline }, offline, unit);
            Initialize();
        }

        /// <summary>Whether the CET was told that the system changed the variable name.</summary>
        public bool NotifiedSystemModifiedVariableName { get; set; }

        /// <summary>Set when the user reset the variable name to the default name.</summary>
        public bool VariableNameResetToDefault { get; set; }

        public ImportMode ImportMode => (ImportMode)((EnumerationOfflineParameter)GetParameter(ImportModeId)).Value;

        private string StructureNameId => "ParameterStructureName" + Id;

        private string VariableNameId => "ParameterVariableName" + Id;

        private string DefaultNameId => "ParameterDefaultName" + Id;

        private string ImportModeId => "ParameterImportMode" + Id;

        /// <summary>Writes a value the user entered into the working copy; an unknown parameter is ignored.</summary>
        public void SetEngineeringValue(string parameterId, string value)
        {
            var parameter = GetParameter(parameterId);
            ParameterProvider.Instance.SetValue(ref parameter, value);
        }

        /// <summary>Gives the default name, the variable name and the structure name the device's new default name.</summary>
        internal void SetDefaultNames(string defaultName)
        {
            ((StringOfflineParameter)GetParameter(DefaultNameId)).SetValue(defaultName);
            ((StringOfflineParameter)GetParameter(VariableNameId)).SetValue(defaultName);
            ((StringOfflineParameter)GetParameter(StructureNameId)).SetValue(StructureNamePrefix + defaultName);
        }
    }
}

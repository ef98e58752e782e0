/*
 * Keeps one variable page of a slave device as parameters of the SydaRio parameter model: a
 * DefaultRootName string parameter and a Variables group holding one
 * ConfigVariableOfflineParameter per variable. AddVariable, EditVariable and DeleteVariable change
 * that group, and GetPageInfo reads it back into a VariablePageInfo; Assign and ToVariableInfo
 * copy the fields in each direction. Page type and total size are fixed by the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Parameter.Groups;
using SydaRio.DtmManager.Parameter.TORBEVEXParameters;
using SydaRio.DtmManager.Parameter.Types;
using TORBEVEX.VariableEditor.DataModel;

namespace TORBEVEX.VariableEditor.Model
{
    /// <summary>
    /// The variables of one page of a slave device, one <see cref="ConfigVariableOfflineParameter"/> each in group
    /// "Variables", and the page's default root name; with working copy and commit/undo.
    /// </summary>
    public class VariablesModel : SydaRio.DtmManager.Parameter.ParameterModel
    {
        private const string VariableGroupId = "Variables";
        private const string DefaultRootNameId = "DefaultRootName";

        /// <summary>
        /// Counter behind the generated ids; it only grows, so this instance never hands out the id
        /// of a deleted variable again.
        /// </summary>
        private int _lastNumber;

        public VariablesModel(VariablePageType pageType, uint totalSize)
        {
            PageType = pageType;
            TotalSize = totalSize;
            // The root-name parameter and the variables group must exist before any other member
            // runs, as DefaultRootName and VariableGroupWorkingCopy look them up by id.
            AddParameter(new StringOfflineParameter(DefaultRootNameId));
            CreateGroup(VariableGroupId, null);
        }

        public VariablePageType PageType { get; }

        public uint TotalSize { get; }

        /// <summary>The working group of the page's variables.</summary>
        public IParameterGroup VariableGroupWorkingCopy => GetGroup(VariableGroupId);

        /// <summary>
        /// Only parameters of the working copy that derive from ParameterCore are checked; any
        /// others are not counted.
        /// </summary>
        public bool AllParametersValid => GetWorkingCopy().ParameterAccess.AllParameters.OfType<ParameterCore>().All(parameter => parameter.IsValid);

        internal string DefaultRootName
        {
            get => ((StringOfflineParameter)GetParameter(DefaultRootNameId)).Value;
            // A null root name is stored as an empty string.
            set => ((StringOfflineParameter)GetParameter(DefaultRootNameId)).SetValue(value ?? string.Empty);
        }

        private IEnumerable<ConfigVariableOfflineParameter> Variables =>
            VariableGroupWorkingCopy.ParameterAccess.AllParameters.OfType<ConfigVariableOfflineParameter>();

        /// <summary>The page as the working copy has it, variables in the order added.</summary>
        internal VariablePageInfo GetPageInfo()
        {
            return new VariablePageInfo
            {
                PageType = PageType,
                TotalSize = TotalSize,
                DefaultRootName = DefaultRootName,
                Variables = Variables.Select(ToVariableInfo).ToList()
            };
        }

        /// <summary>Adds the variable under a new id.</summary>
        internal void AddVariable(VariableInfo variable)
        {
            string id;
            do
            {
                // Tries Variable1, Variable2 and so on, skipping ids already taken; e.g. with
                // _lastNumber 0 and Variable1 and Variable2 present, this picks Variable3 and
                // leaves _lastNumber at 3. The Id of the given variable is not used.
                id = "Variable" + ++_lastNumber;
            }
            while (GetParameter(id) != null);

            var parameter = new ConfigVariableOfflineParameter(id);
            Assign(parameter, variable);
            VariableGroupWorkingCopy.AddParameter(parameter);
        }

        /// <summary>Gives the variable with the same id the given data; an unknown id is ignored.</summary>
        internal void EditVariable(VariableInfo variable)
        {
            // The lookup is by Id in the working group; an Id naming some other kind of parameter
            // is ignored like an unknown one.
            if (VariableGroupWorkingCopy.ParameterAccess.GetParameter(variable.Id) is ConfigVariableOfflineParameter parameter)
            {
                Assign(parameter, variable);
            }
        }

        internal void DeleteVariable(VariableInfo variable)
        {
            VariableGroupWorkingCopy.RemoveParameter(variable.Id);
        }

        /// <summary>True when a variable of the page, other than the one with the given id, has this name (IEC names: case is ignored).</summary>
        internal bool HasVariableName(string name, string exceptVariableId)
        {
            // With null as exceptVariableId every variable is compared; e.g. "Motor" clashes with
            // an existing "MOTOR".
            return Variables.Any(variable => variable.Id != exceptVariableId && string.Equals(variable.VarName, name, StringComparison.OrdinalIgnoreCase));
        }

        private static void Assign(ConfigVariableOfflineParameter parameter, VariableInfo variable)
        {
            parameter.VarName = variable.Name;
            parameter.VarComment = variable.Comment;
            parameter.VarDescriptor = variable.Descriptor;
            parameter.VarUnit = variable.Unit;
            parameter.VarType = variable.Type;
            parameter.VarOffset = variable.Offset;
            parameter.VarArrayCount = variable.ArrayCount;
            parameter.VarBitOffset = variable.BitOffset;
            parameter.VarBitSize = variable.BitSize;
            parameter.VarFdtCipDataType = variable.FdtCipDataType;
            // Only a BitVariableInfo carries a Position; any other variable stores 0.
            parameter.VarPosition = (variable as BitVariableInfo)?.Position ?? 0;
        }

        private VariableInfo ToVariableInfo(ConfigVariableOfflineParameter parameter)
        {
            // Only bit pages give back a BitVariableInfo, so a Position stored on a byte page is
            // not returned.
            var variable = VariablePageInfo.IsBitPage(PageType) ? new BitVariableInfo { Position = parameter.VarPosition } : new VariableInfo();
            variable.Id = parameter.Id;
            variable.Name = parameter.VarName;
            variable.Comment = parameter.VarComment;
            variable.Descriptor = parameter.VarDescriptor;
            variable.Unit = parameter.VarUnit;
            variable.Type = parameter.VarType;
            variable.Offset = parameter.VarOffset;
            variable.ArrayCount = parameter.VarArrayCount;
            variable.BitOffset = parameter.VarBitOffset;
            variable.BitSize = parameter.VarBitSize;
            variable.FdtCipDataType = parameter.VarFdtCipDataType;
            return variable;
        }
    }
}

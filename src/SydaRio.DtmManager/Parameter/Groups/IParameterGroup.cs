using System.Collections.Generic;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Types;

namespace SydaRio.DtmManager.Parameter.Groups
{
    /// <summary>
    /// A named group of parameters that can hold further groups. A parameter may be in several groups.
    /// </summary>
    public interface IParameterGroup : IParameterModel
    {
        string Id { get; }

        ResourceToken Label { get; set; }

        /// <summary>The ids of the parameters placed directly in this group.</summary>
        IEnumerable<string> ParameterIds { get; }

        /// <summary>True when a parameter in the group is dirty or parameters or groups were added or removed since the last commit.</summary>
        bool IsDirty { get; }

        /// <summary>Adds the parameter; a parameter with the same id already in the group is kept.</summary>
        void AddParameter(IParameter parameter);

        /// <summary>Adds the parameter; a parameter with the same id already in the group is replaced when <paramref name="replaceExisting"/> is true, kept otherwise.</summary>
        void AddParameter(IParameter parameter, bool replaceExisting);

        /// <summary>Removes the parameter from this group and the groups below it.</summary>
        void RemoveParameter(string id);
    }
}

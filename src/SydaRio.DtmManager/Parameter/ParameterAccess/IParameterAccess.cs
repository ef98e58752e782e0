using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Types;

namespace SydaRio.DtmManager.Parameter.ParameterAccess
{
    /// <summary>
    /// The parameters of a group, including those of the groups below it.
    /// </summary>
    public interface IParameterAccess
    {
        /// <summary>The parameter with this id, else the first one with this alias, or null.</summary>
        IParameter GetParameter(string id);

        /// <summary>Every parameter once, in the order added: the group's own, then those of its child groups.</summary>
        IEnumerable<IParameter> AllParameters { get; }

        /// <summary>Creates a parameter of the type named <paramref name="parameterTypeName"/> (the class name, e.g. IntOfflineParameter) and adds it to this group.</summary>
        IParameter AddParameter(string id, string parameterTypeName);

        /// <summary>Removes the parameter from this group and the groups below it.</summary>
        void RemoveParameter(string id);
    }
}

using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Types;

namespace SydaRio.DtmManager.Parameter.Rules
{
    /// <summary>
    /// Callback of a reference rule: the change, every source parameter with a reference rule on the same target,
    /// the target, the target property id and the state given when the rule was added.
    /// </summary>
    public delegate void ParameterReferenceRuleHandler(PropertyChangedInfo propertyChangedInfo, IList<IParameter> referencingParameters, IParameter targetParameter, ushort targetPropertyId, object state);
}

using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Types;

namespace SydaRio.DtmManager.Parameter.Rules
{
    /// <summary>
    /// Callback of a post-validation: the change, every source parameter with a post-validation on the same target,
    /// the target and the state given when the validation was added.
    /// </summary>
    public delegate void ParameterPostValidationHandler(PropertyChangedInfo propertyChangedInfo, IList<IParameter> referencingParameters, IParameter targetParameter, object state);
}

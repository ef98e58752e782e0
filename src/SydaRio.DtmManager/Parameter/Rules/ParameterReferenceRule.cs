using System;
using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Types;

namespace SydaRio.DtmManager.Parameter.Rules
{
    /// <summary>
    /// A rule from a source parameter's property to a target parameter, in its category: a reference rule
    /// (<see cref="EnableRulesFlags.ReferenceRules"/>) or a post-validation (<see cref="EnableRulesFlags.ValidationRules"/>),
    /// which runs after the reference rules of the same change.
    /// </summary>
    internal class ParameterReferenceRule
    {
        private readonly Action<PropertyChangedInfo, IList<IParameter>, IParameter> _run;

        /// <param name="run">Calls the caller's handler with the change, the referencing parameters and the target.</param>
        public ParameterReferenceRule(string sourceId, ushort sourcePropertyId, string targetId, EnableRulesFlags category, Action<PropertyChangedInfo, IList<IParameter>, IParameter> run)
        {
            SourceId = sourceId;
            SourcePropertyId = sourcePropertyId;
            TargetId = targetId;
            Category = category;
            _run = run;
        }

        public string SourceId { get; }

        public ushort SourcePropertyId { get; }

        public string TargetId { get; }

        public EnableRulesFlags Category { get; }

        public void Run(PropertyChangedInfo info, IList<IParameter> referencingParameters, IParameter target)
        {
            _run(info, referencingParameters, target);
        }
    }
}

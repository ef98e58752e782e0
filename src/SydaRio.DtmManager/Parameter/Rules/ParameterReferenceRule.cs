using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Types;

namespace SydaRio.DtmManager.Parameter.Rules
{
    /// <summary>
    /// A rule from a source parameter's property to a target parameter: a reference rule (with a target property)
    /// or a post-validation, which runs after the reference rules of the same change.
    /// </summary>
    internal class ParameterReferenceRule
    {
        private readonly ParameterReferenceRuleHandler _handler;
        private readonly ParameterPostValidationHandler _postValidation;

        public ParameterReferenceRule(string sourceId, ushort sourcePropertyId, string targetId, ushort targetPropertyId, ParameterReferenceRuleHandler handler, object state)
            : this(sourceId, sourcePropertyId, targetId, state)
        {
            TargetPropertyId = targetPropertyId;
            _handler = handler;
        }

        public ParameterReferenceRule(string sourceId, ushort sourcePropertyId, string targetId, ParameterPostValidationHandler postValidation, object state)
            : this(sourceId, sourcePropertyId, targetId, state)
        {
            _postValidation = postValidation;
        }

        private ParameterReferenceRule(string sourceId, ushort sourcePropertyId, string targetId, object state)
        {
            SourceId = sourceId;
            SourcePropertyId = sourcePropertyId;
            TargetId = targetId;
            State = state;
        }

        public string SourceId { get; }

        public ushort SourcePropertyId { get; }

        public string TargetId { get; }

        public ushort TargetPropertyId { get; }

        public object State { get; }

        public EnableRulesFlags Category => _handler != null ? EnableRulesFlags.ReferenceRules : EnableRulesFlags.ValidationRules;

        public void Run(PropertyChangedInfo info, IList<IParameter> referencingParameters, IParameter target)
        {
            if (_handler != null)
            {
                _handler(info, referencingParameters, target, TargetPropertyId, State);
            }
            else
            {
                _postValidation(info, referencingParameters, target, State);
            }
        }
    }
}

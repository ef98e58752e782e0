using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Groups;
using SydaRio.DtmManager.Parameter.ParameterAccess;
using SydaRio.DtmManager.Parameter.Rules;
using SydaRio.DtmManager.Parameter.Types;

namespace SydaRio.DtmManager.Parameter
{
    /// <summary>
    /// A parameter model: a root group of parameters and nested groups, kept as a working copy and a committed copy.
    /// Edits go to the working copy (<see cref="GetWorkingCopy"/>, <see cref="GetParameter"/>, <see cref="GetGroup"/>)
    /// and stay dirty until <see cref="CommitChanges"/>; <see cref="UndoChanges"/> puts the committed state back into
    /// the same working objects. <see cref="ParameterAccess"/> and <see cref="GroupAccess"/> read the committed copy.
    /// Rules run on the working copy, synchronously, when a source property changes.
    /// </summary>
    public class ParameterModel : IParameterModel
    {
        private readonly ParameterGroupCore _workingCopy;
        private readonly ParameterGroupCore _committed;
        private readonly List<ParameterReferenceRule> _rules = new List<ParameterReferenceRule>();
        private EnableRulesFlags _enabledRules = EnableRulesFlags.All;

        public ParameterModel()
        {
            _workingCopy = new ParameterGroupCore(this, string.Empty, null);
            _committed = new ParameterGroupCore(null, string.Empty, null) { Twin = _workingCopy };
            _workingCopy.Twin = _committed;
        }

        /// <summary>The committed parameters.</summary>
        public IParameterAccess ParameterAccess => _committed;

        /// <summary>The committed groups.</summary>
        public IGroupAccess GroupAccess => _committed;

        public bool IsDirty => _workingCopy.IsDirty;

        /// <summary>True when every dirty parameter of the working copy is valid.</summary>
        public bool AllModifiedParametersValid => _workingCopy.CollectParameters().Where(parameter => parameter.IsDirty).All(parameter => parameter.IsValid);

        /// <summary>The root group of the working copy (also an <see cref="IParameterModel"/>).</summary>
        public IParameterGroup GetWorkingCopy()
        {
            return _workingCopy;
        }

        /// <summary>
        /// Takes the values built so far as the start values: parameters never assigned get their default value (rules
        /// run), then all become the committed state.
        /// </summary>
        public void Initialize()
        {
            ApplyDefaultValue();
            CommitChanges();
        }

        public void CommitChanges()
        {
            _workingCopy.Commit();
        }

        /// <summary>Returns the working copy to the committed state; runs no rule.</summary>
        public void UndoChanges()
        {
            _committed.Undo();
        }

        /// <summary>Gives every working parameter whose value was never assigned its default value (rules run).</summary>
        public void ApplyDefaultValue()
        {
            _workingCopy.CollectParameters().ForEach(parameter => parameter.ApplyDefaultValue());
        }

        public void ApplyDefaultParameterValues()
        {
            ApplyDefaultValue();
        }

        /// <summary>Creates a group in the working copy's root.</summary>
        public IParameterGroup CreateGroup(string id, ResourceToken label)
        {
            return _workingCopy.AddGroup(id, label);
        }

        /// <summary>The working-copy group with this id at any depth, or null.</summary>
        public IParameterGroup GetGroup(string id)
        {
            return _workingCopy.GetGroup(id);
        }

        /// <summary>The working-copy parameter with this id (or alias) at any depth, or null.</summary>
        public IParameter GetParameter(string id)
        {
            return _workingCopy.GetParameter(id);
        }

        /// <summary>
        /// Runs <paramref name="handler"/> when property <paramref name="sourcePropertyId"/> of parameter
        /// <paramref name="sourceId"/> changes, with the target <paramref name="targetId"/> and <paramref name="state"/>.
        /// </summary>
        public void AddParameterReferenceRule(string sourceId, ushort sourcePropertyId, string targetId, ushort targetPropertyId, ParameterReferenceRuleHandler handler, object state = null)
        {
            _rules.Add(new ParameterReferenceRule(sourceId, sourcePropertyId, targetId, EnableRulesFlags.ReferenceRules,
                (info, referencingParameters, target) => handler(info, referencingParameters, target, targetPropertyId, state)));
        }

        /// <summary>Like a reference rule, but runs after the reference rules of the same change.</summary>
        public void AddParameterPostValidation(string sourceId, ushort sourcePropertyId, string targetId, ParameterPostValidationHandler handler, object state)
        {
            _rules.Add(new ParameterReferenceRule(sourceId, sourcePropertyId, targetId, EnableRulesFlags.ValidationRules,
                (info, referencingParameters, target) => handler(info, referencingParameters, target, state)));
        }

        public void RemoveReferenceRulesByTargetParameter(string targetId)
        {
            _rules.RemoveAll(rule => rule.TargetId == targetId);
        }

        /// <summary>Sets which categories of rules run from now on (all run at first).</summary>
        public void EnableRules(EnableRulesFlags flags)
        {
            _enabledRules = flags;
        }

        /// <summary>The categories of rules that run now.</summary>
        public EnableRulesFlags EnabledRules => _enabledRules;

        /// <summary>Adds a parameter to the working copy's root.</summary>
        protected T AddParameter<T>(T parameter) where T : ParameterCore
        {
            _workingCopy.AddParameter(parameter);
            return parameter;
        }

        internal void OnPropertyChanged(ParameterCore source, ushort propertyId)
        {
            var info = new PropertyChangedInfo(source);
            var triggered = _rules.Where(rule => rule.SourceId == source.Id && rule.SourcePropertyId == propertyId).OrderBy(rule => rule.Category).ToList();
            foreach (var rule in triggered.Where(rule => (_enabledRules & rule.Category) != 0))
            {
                var target = _workingCopy.GetParameter(rule.TargetId);
                if (target == null)
                {
                    continue;
                }

                var referencingParameters = _rules.Where(other => other.TargetId == rule.TargetId && other.Category == rule.Category)
                    .Select(other => _workingCopy.GetParameter(other.SourceId))
                    .Where(parameter => parameter != null)
                    .Distinct()
                    .ToList();
                rule.Run(info, referencingParameters, target);
            }
        }
    }
}

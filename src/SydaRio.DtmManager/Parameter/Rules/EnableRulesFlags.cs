using System;

namespace SydaRio.DtmManager.Parameter.Rules
{
    /// <summary>
    /// The categories of rules a model runs (see ParameterModel.EnableRules). Reference rules are in
    /// <see cref="ReferenceRules"/>, post-validations in <see cref="ValidationRules"/>; the group-busy and
    /// task-parameter categories can be switched but this library puts no rule in them.
    /// </summary>
    [Flags]
    public enum EnableRulesFlags
    {
        /// <summary>No rule runs.</summary>
        Default = 0,
        Disable = Default,

        ReferenceRules = 1,
        EnableParameterReferenceRules = ReferenceRules,

        ValidationRules = 2,

        EnableGroupBusyReferenceRules = 4,

        TaskParametersRules = 8,

        /// <summary>Reference rules and post-validations run.</summary>
        RaiseEvents = ReferenceRules | ValidationRules,

        All = ReferenceRules | ValidationRules | EnableGroupBusyReferenceRules | TaskParametersRules,
        Enable = All
    }
}

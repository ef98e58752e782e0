namespace SydaRio.DtmManager.Parameter.Types
{
    /// <summary>
    /// Ids of the parameter properties reached through GetProperty/SetProperty. Each number is defined here once;
    /// TORBEVEXPropertyId and PropertyId name some of them again.
    /// </summary>
    public enum ParameterPropertyId
    {
        /// <summary>True while the parameter may not be edited (the inverse of <see cref="Enable"/>).</summary>
        ReadOnly = 1,

        /// <summary>True while the parameter may be edited.</summary>
        Enable = 2,

        /// <summary>The value; read as string it is the value's invariant text.</summary>
        Value = 14,
        DefaultValue = 15,
        MinimumValue = 16,
        MaximumValue = 17,

        /// <summary>The caption of an enumeration's selected entry (read only).</summary>
        SelectedValueText = 18
    }
}

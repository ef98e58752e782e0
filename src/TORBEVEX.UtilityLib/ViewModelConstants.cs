using SydaRio.DtmManager.Parameter.Types;

namespace TORBEVEX.UtilityLib
{
    /// <summary>
    /// Property ids of the parameter framework used by the configuration logic.
    /// </summary>
    public static class ViewModelConstants
    {
        public static class ParameterProperty
        {
            /// <summary>
            /// The property id of a parameter's edited value.
            /// </summary>
            public const ushort EditValue = (ushort)ParameterPropertyId.Value;
        }
    }
}

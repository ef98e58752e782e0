using SydaRio.DtmManager.Parameter.ParameterAccess;
using SydaRio.DtmManager.Parameter.Types;

namespace TORBEVEX.UtilityLib
{
    /// <summary>
    /// Reads and writes parameters by property id for callers that hold UI text or untyped values. Text is parsed
    /// into the parameter's type with the invariant culture ("True", "20", an enumeration's value as a number).
    /// </summary>
    public class ParameterProvider
    {
        private ParameterProvider()
        {
        }

        public static ParameterProvider Instance { get; } = new ParameterProvider();

        /// <summary>Sets the value from its text; a null parameter is left alone.</summary>
        public void SetValue(ref IParameter parameter, string value)
        {
            SetProperty(ref parameter, (ushort)ParameterPropertyId.Value, value);
        }

        /// <summary>Sets a property; a null parameter is left alone.</summary>
        public void SetProperty(ref IParameter parameter, ushort propertyId, object value)
        {
            parameter?.SetProperty(propertyId, value);
        }

        /// <summary>A property of the parameter with this id, or null when there is no such parameter.</summary>
        public object GetProperty(IParameterAccess parameterAccess, string parameterId, ushort propertyId)
        {
            return parameterAccess.GetParameter(parameterId)?.GetProperty<object>(propertyId);
        }

        /// <summary>The value of the parameter with this id (an enumeration gives its number), or null.</summary>
        public object GetValue(IParameterAccess parameterAccess, string parameterId)
        {
            return GetProperty(parameterAccess, parameterId, (ushort)ParameterPropertyId.Value);
        }
    }
}

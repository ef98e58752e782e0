using SydaRio.DtmManager.Parameter.Types;

namespace SydaRio.DtmManager.Parameter.Rules
{
    /// <summary>
    /// What changed when a rule runs.
    /// </summary>
    public class PropertyChangedInfo
    {
        public PropertyChangedInfo(IParameter parameter)
        {
            Parameter = parameter;
        }

        /// <summary>The source parameter whose property changed.</summary>
        public IParameter Parameter { get; }
    }
}

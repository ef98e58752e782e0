namespace SydaRio.DtmManager.Parameter.Types
{
    /// <summary>
    /// An unsigned int parameter.
    /// </summary>
    public class UIntOfflineParameter : ValueParameter<uint>
    {
        public UIntOfflineParameter(string id)
            : base(id)
        {
        }
    }
}

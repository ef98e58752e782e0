namespace SydaRio.DtmManager.Parameter.Types
{
    /// <summary>
    /// A bool parameter; its text form is "True"/"False".
    /// </summary>
    public class BoolOfflineParameter : ValueParameter<bool>
    {
        public BoolOfflineParameter(string id)
            : base(id)
        {
        }
    }
}

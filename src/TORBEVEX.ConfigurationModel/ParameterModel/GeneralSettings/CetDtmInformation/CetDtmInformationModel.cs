namespace TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.CetDtmInformation
{
    /// <summary>
    /// The DTM's tag, system tag, descriptor and protocol, created by the DTM information handler.
    /// </summary>
    public class CetDtmInformationModel : BaseViewModel
    {
        public CetDtmInformationModel()
            : base("CetDtmInformation")
        {
        }
    }
}

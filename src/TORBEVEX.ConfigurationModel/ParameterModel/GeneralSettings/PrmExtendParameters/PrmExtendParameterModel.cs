namespace TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.PrmExtendParameters
{
    /// <summary>
    /// The PRM generator's own counters (assembly IO signature, CCOTF counter), created by the PRM data helper.
    /// </summary>
    public class PrmExtendParameterModel : BaseViewModel
    {
        public PrmExtendParameterModel()
            : base("PrmExtendParameters")
        {
        }
    }
}

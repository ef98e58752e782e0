namespace TORBEVEX.ConfigurationModel.ParameterModel.GeneralSettings.EthernetIoSettings
{
    /// <summary>
    /// The EtherNet/IP IO settings: profiles, PLC tasks (one group per task under <see cref="GroupName.GroupTask"/>),
    /// the selected task, starting mode and fallback strategy. The CET handlers create the parameters.
    /// </summary>
    public class EthernetIoModel : BaseViewModel
    {
        public EthernetIoModel()
            : base("EthernetIo")
        {
        }

        /// <summary>Ids of the model's groups.</summary>
        public static class GroupName
        {
            public const string GroupTask = "GroupTask";
        }
    }
}

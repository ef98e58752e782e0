namespace QuavoLix.FdtActiveX
{
    /// <summary>
    /// Class containing a reason and optional detail object for a UI update.
    /// </summary>
    internal class UpdateUiArgs
    {
        /// <summary>
        /// Reason codes the window handles itself; the details of FdtDeviceInfoChanged are the DTM-info XML.
        /// </summary>
        public static class UpdateReason
        {
            public const int FdtDeviceInfoChanged = DtmIntegration.Constants.UpdateReason.DtmStatusChanged;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reason">Reason for the update</param>
        /// <param name="details">Detailed information about the update</param>
        public UpdateUiArgs(int reason, object details)
        {
            // Reason is a plain integer whose meaning is set by the caller; Details may be null.
            Reason = reason;
            Details = details;
        }

        /// <summary>
        /// Detailed information about the update
        /// </summary>
        public object Details { get; private set; }

        /// <summary>
        /// Reason for the update
        /// </summary>
        public int Reason { get; private set; }
    }
}

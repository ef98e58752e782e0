namespace TORBEVEX.Interop.Interfaces
{
    /// <summary>
    /// The engineering frame validates and applies modification notices (CetControlModificationNotification XML).
    /// </summary>
    public interface IFrameModificationValidator
    {
        bool ValidateModification(string modificationNotificationXml);

        bool ApplyModification(string modificationNotificationXml);
    }
}

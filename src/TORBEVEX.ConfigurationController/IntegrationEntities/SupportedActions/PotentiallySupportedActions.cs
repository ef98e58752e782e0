/*
 * Lists actions that may be supported, starting with CstUnspecified as 0. Values are implicit, so
 * inserting or reordering members shifts every later value.
 */
namespace TORBEVEX.ConfigurationController.IntegrationEntities.SupportedActions
{
    internal enum PotentiallySupportedActions
    {
        CstUnspecified, //do not change the order of them
        CstAddDevice,
        CstDeleteDevice,
        CstGoOnline,
        CstGoOffline,
        CstLoadParameters,
        CstStoreParameters,
        CstCut,
        CstCopy,
        CstPaste,
        CstMove,
        CstSort,
        CstScan,
        CstUpdateCatalog,
        CstRename,
        CstReplaceCpu
        
    }
}

/*
 * Checks which CetControl action ids SupportedActionsHandler accepts: ids 1, 5, 6 and 12 are
 * refused with a message, and id 3 is accepted with "N/A".
 */
using TORBEVEX.ConfigurationController.IntegrationEntities.SupportedActions;
using Xunit;

namespace Tests.Controller
{
    public class SupportedActionsHandlerTests
    {
        /// <summary>
        /// Wraps the id in a one-action CetControlAction document, so each case differs only in its
        /// id.
        /// </summary>
        private static bool IsSupported(int id, out string message) => SupportedActionsHandler.IsActionSupported(
            $"<CetControlAction><CetControlFrame><ActionList><Action id='{id}'/></ActionList></CetControlFrame></CetControlAction>", out message);

        [Fact]
        public void RefusesChildDtmsLoadStoreAndScanWithAReason()
        {
            foreach (var id in new[] { 1, 5, 6, 12 })
            {
                Assert.False(IsSupported(id, out var message));
                Assert.Contains("This DTM does not support", message);
            }

            Assert.True(IsSupported(3, out var accepted));
            Assert.Contains("N/A", accepted);
        }
    }
}

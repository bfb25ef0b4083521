/*
 * Checks that reads and saves sent through the central data service agree with in-process ones,
 * and that a stored release file is withheld when the key does not decode.
 */
using System.Collections;
using System.Text;
using Xunit;

namespace framework_business.tests
{
    /// <summary>
    /// Through the central data service started by .ci/services.
    /// </summary>
    public class ServiceTests
    {
        [Fact]
        public void InteractionsRunThroughTheServiceAsInProcess()
        {
            WebHost.Start();
            int surface = Fixtures.Unique();

            // The pal_ prefix with true selects the service route, while the read without them
            // takes the in-process one. Both must return the item just saved with the same recId.
            int saved = xData.SaveTyped("recId", typeof(oSurfaceItem), new oSurfaceItem { surfaceId = surface, createdBy = 3, isActive = true }, "pal_", true);
            ArrayList remote = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "surfaceId", surface.ToString(), "", "pal_", true);
            ArrayList local = xData.GetTypedByCriteriaSpecific("recId", typeof(oSurfaceItem), "surfaceId", surface.ToString());

            Assert.True(saved > 0);
            Assert.Equal(saved, ((oSurfaceItem)Assert.Single(remote)).recId);
            Assert.Equal(3, ((oSurfaceItem)remote[0]).createdBy);
            Assert.Equal(((oSurfaceItem)local[0]).recId, ((oSurfaceItem)remote[0]).recId);
        }

        [Fact]
        public void ReleaseFileIsStoredButRefusedToAKeyThatDoesNotDecode()
        {
            WebHost.Start();

            bool saved = xData.SaveVersion(Encoding.UTF8.GetBytes("release 2.1"), "2.1", "framework_business.dll");

            Assert.True(saved);
            // GetVersion is expected to return null instead of the stored bytes when its key
            // argument cannot be decoded.
            Assert.Null(xData.GetVersion("ACME-1", "not-a-key", "2.1", "framework_business.dll"));
        }
    }
}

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
        public void ReleaseFileIsStoredButRefusedToAKeyThatDoesNotDecode()
        {
            WebHost.Start();

            bool saved = xData.SaveVersion(Encoding.UTF8.GetBytes("release 2.1"), "2.1", "framework_business.dll");

            Assert.True(saved);
            Assert.Null(xData.GetVersion("ACME-1", "not-a-key", "2.1", "framework_business.dll"));
        }
    }
}

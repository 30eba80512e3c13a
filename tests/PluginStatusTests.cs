/*
 * Checks the plug-in's status and message as the application, the bridge install and the
 * connection change, along with the results of the admin install and uninstall calls.
 */
namespace Zalbevan.AuditionPlugin.Tests
{
    using Xunit;

    public class PluginStatusTests
    {
        [Fact]
        public void StatusFollowsPriorityOrder()
        {
            using (var host = new PluginHost(language: null))
            {
                Assert.Equal(PluginStatus.Error, host.Plugin.Status);
                Assert.Contains("not installed", host.Plugin.StatusMessage);

                host.Application.LatestInstalledVersion = new InstalledVersion("en_US");
                host.Connection.Disconnect();
                Assert.Contains("Bridge plugin is missing", host.Plugin.StatusMessage);

                Assert.True(host.Plugin.InstallAdmin());
                host.Connect();
                Assert.Equal(PluginStatus.Normal, host.Plugin.Status);
                Assert.Null(host.Plugin.StatusMessage);
            }
        }

        [Fact]
        public void InstallAndUninstallTheBridge()
        {
            using (var host = new PluginHost())
            {
                Assert.False(host.Plugin.UninstallAdmin());

                Assert.True(host.Plugin.InstallAdmin());
                host.Connection.Disconnect();
                // Once the bridge is installed, a disconnect still leaves the status Normal.
                Assert.Equal(PluginStatus.Normal, host.Plugin.Status);

                Assert.True(host.Plugin.UninstallAdmin());
                host.Connection.Disconnect();
                Assert.Contains("Bridge plugin is missing", host.Plugin.StatusMessage);
            }
        }
    }
}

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
                host.Connection.Connect();
                Helpers.WaitForStartedTasks();
                Assert.Equal(PluginStatus.Normal, host.Plugin.Status);
                Assert.Null(host.Plugin.StatusMessage);
            }
        }
    }
}

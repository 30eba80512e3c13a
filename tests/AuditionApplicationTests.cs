namespace Zalbevan.AuditionPlugin.Tests
{
    using Xunit;

    public class AuditionApplicationTests
    {
        [Fact]
        public void EditorProcessIsKnownByProcessOrBundleName()
        {
            using (var host = new PluginHost())
            {
                var activated = 0;
                var stopped = 0;
                host.Application.ApplicationActivated += (sender, e) => activated++;
                host.Application.ApplicationStopped += (sender, e) => stopped++;
                host.Plugin.InstallAdmin();

                host.Application.ProcessStarted("notepad");
                Assert.Equal(0, activated);
                Assert.False(host.Application.IsRunning());

                host.Application.ProcessStarted("Adobe Audition");
                Assert.Equal(1, activated);
                Assert.Equal(ApplicationStatus.Running, host.Application.GetApplicationStatus());
                Assert.Contains("not connected", host.Plugin.StatusMessage);

                host.Application.ProcessStopped("Adobe Audition");
                Assert.Equal(1, stopped);
                Assert.Equal(PluginStatus.Normal, host.Plugin.Status);

                host.Application.ProcessStarted("com.adobe.Audition");
                Assert.Equal(2, activated);
                Assert.Equal("36200", host.Application.GetDisplayName());
            }
        }
    }
}

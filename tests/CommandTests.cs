namespace Zalbevan.AuditionPlugin.Tests
{
    using Xunit;

    public class CommandTests
    {
        [Fact]
        public void MuteAndApiCallsReachTheEditor()
        {
            using (var host = new PluginHost())
            {
                host.Plugin.RunCommand("com.adobe.Zalbevan.ApplyCommand", "2");
                host.Plugin.RunCommand("com.adobe.Zalbevan.CallApi", "Named");
                foreach (var command in new[] { "custom.CallApiTable", "custom.CallApi", "static.CallApi", "static.CallApiTable", "static.CallApiList", "static.CallApiGrid" })
                {
                    host.Plugin.RunCommand(command, null);
                }
                host.Plugin.RunCommand("other.Command", "p");

                Assert.Equal(new[] { "app.project.activeSequence.audioTracks[2].mute = true;", "ExecuteCommand Named", "ExecuteCommand FixedTable", "ExecuteCommand FixedParameters", "ExecuteCommand StaticParameters", "ExecuteCommand StaticTable", "ExecuteCommand StaticTable", "ExecuteCommand StaticTable", "other.Command p" }, host.Connection.Messages);
            }
        }

        [Fact]
        public void DialsRunTheActionOfTheirDirection()
        {
            using (var host = new PluginHost())
            {
                host.Plugin.ApplyAdjustment("custom.zoomTime", null, -1);
                host.Plugin.ApplyAdjustment("custom.zoomTime", null, 1);
                host.Plugin.ApplyAdjustment("custom.scrollHorizontal", null, 0);
                host.Plugin.ApplyAdjustment("custom.CCallApi", null, -3);
                host.Plugin.ApplyAdjustment("custom.Cr_", null, 2);
                host.Plugin.ApplyAdjustment("other.Dial", "p", 4);

                Assert.Equal(new[] { "com.adobe.Zalbevan.RunAction ZoomOutTime", "com.adobe.Zalbevan.RunAction ZoomInTime", "com.adobe.Zalbevan.RunAction ScrollRight", "flash -3", "ledset 2", "other.Dial p 4" }, host.Connection.Messages);
            }
        }
    }
}

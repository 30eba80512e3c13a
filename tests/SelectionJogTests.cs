/*
 * Drives the jog through the plug-in and a wheel tool, and checks the exact MovePlayhead and
 * SelectDirection messages each step sends, with the Keypad command switching selection on and
 * off.
 */
namespace Zalbevan.AuditionPlugin.Tests
{
    using System.Collections.Generic;
    using Xunit;
    using Zalbevan.AuditionPlugin.WheelTools;
    using Zalbevan.Devices.Zalbevan2Devices;

    public class SelectionJogTests
    {
        /// <summary>
        /// Both prefixes end in a space, and the tests append the argument directly.
        /// </summary>
        private const string Move = "com.adobe.Zalbevan.MovePlayhead ";

        private const string Select = "com.adobe.Zalbevan.SelectDirection ";

        [Fact]
        public void KeypadTogglesSelectionForTheJog()
        {
            using (var host = new PluginHost())
            {
                // The first Keypad turns selection on, so the -2 jog yields five messages and the
                // next jog of 3 yields only a move and SelectNextToUp.
                host.Plugin.RunCommand("com.adobe.Zalbevan.Keypad", null);
                host.Plugin.ApplyAdjustment("com.adobe.Audition.JogCallSelection", null, -2);
                host.Plugin.ApplyAdjustment("com.adobe.Audition.JogCallSelection", null, 3);
                // Turning selection off sends Escape, and turning it back on sends nothing until
                // the next jog, which then starts with SelectDown.
                host.Plugin.RunCommand("com.adobe.Zalbevan.Keypad", null);
                host.Plugin.RunCommand("com.adobe.Zalbevan.Keypad", null);
                host.Plugin.ApplyAdjustment("com.adobe.Audition.JogCallSelection", null, 1);
                host.Plugin.RunCommand("com.adobe.Zalbevan.Keypad", null);
                // With selection off, a jog sends a bare move.
                host.Plugin.ApplyAdjustment("com.adobe.Audition.JogCallSelection", null, 2);

                Assert.Equal(new[]
                {
                    Move + "-2", Select + "SelectDown", Move + "2", Select + "SelectNextToUp", Move + "-2",
                    Move + "3", Select + "SelectNextToUp",
                    "com.adobe.Zalbevan.KeyPress Escape",
                    Select + "SelectDown", Move + "1", Select + "SelectNextToUp",
                    "com.adobe.Zalbevan.KeyPress Escape",
                    Move + "2",
                }, host.Connection.Messages);
                Assert.Contains("Trace: CallSelectionJog", host.Output);
            }
        }

        [Fact]
        public void WheelToolDefaultsAndEncoderJog()
        {
            using (var host = new PluginHost())
            {
                var wheelTool = new WheelToolAuditionEditing { Plugin = host.Plugin };
                var parameters = new Dictionary<string, string> { { "old", "value" } };
                // The old entry is gone afterward, because the expected dictionary holds only the
                // two defaults.
                wheelTool.SetDefaultParameters(parameters);

                // Entry 7 of each list names the fader action, and the Normal default joins four
                // family-prefixed paths with semicolons.
                var adjust = host.Plugin.GetActionParameterValues("ChangeChannelFaderValue")[7].Name;
                var reset = host.Plugin.GetActionParameterValues("ResetChangeChannelFaderValue")[7].Name;
                var family = $"{LocalizableStrings.ActionPlugin_AuditionPlugin}.{LocalizableStrings.ActionWheelTool_FnChannelFamily}.";
                Assert.Equal(new Dictionary<string, string>
                {
                    { LocalizableStrings.WheelTool_IsCycling, "False" },
                    { LocalizableStrings.WheelTool_Normal, $"{family}{adjust};{family}{reset};{family}{LocalizableStrings.ActionName_FnSelect};{family}{LocalizableStrings.ActionName_TransportReplayMarch}" },
                }, parameters);

                wheelTool.ProcessEncoderEvent(new DeviceEncoderEvent(2, false));
                // The false event moves by 2 alone, while the true one wraps the same move in
                // SelectDown and SelectNextToUp.
                wheelTool.ProcessEncoderEvent(new DeviceEncoderEvent(2, true));
                Assert.Equal(new[] { Move + "2", Select + "SelectDown", Move + "2", Select + "SelectNextToUp" }, host.Connection.Messages);
            }
        }
    }
}

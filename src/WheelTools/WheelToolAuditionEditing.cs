namespace Zalbevan.AuditionPlugin.WheelTools
{
    using System;
    using System.Collections.Generic;
    using Zalbevan.Devices.Zalbevan2Devices;

    /// <summary>
    /// Represents the set of methods used for acting on encoder events.
    /// </summary>
    public class WheelToolAuditionEditing : WheelToolGeneric2x2Cross
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WheelToolAuditionEditing"/> class.
        /// </summary>
        public WheelToolAuditionEditing() : base("WheelToolAuditionEditing")
        {
        }

        /// <summary>
        /// Gets the AuditionPlugin.
        /// </summary>
        private AuditionPlugin AuditionPlugin => Plugin as AuditionPlugin;

        /// <summary>
        /// Handles the actions to set the plugin settings.
        /// </summary>
        /// <param name="parameters">Default parameters dictionary.</param>
        public override void SetDefaultParameters(Dictionary<String, String> parameters)
        {
            // Clearing first means the defaults fully replace whatever the dictionary held before.
            parameters.Clear();

            // Cycling is off by default, so turning the wheel does not step through the listed
            // actions.
            parameters.Add(LocalizableStrings.WheelTool_IsCycling, "False");

            // There are four default actions, joined with the wheel tool's separator. Their order
            // matters to how the base class assigns them.
            parameters.Add(LocalizableStrings.WheelTool_Normal, String.Join(LocalizableStrings.WheelTool_ActionNameSeparator, new List<String>
            {
                ActionString.ToString(LocalizableStrings.ActionPlugin_AuditionPlugin, LocalizableStrings.ActionWheelTool_FnChannelFamily, LocalizableStrings.ActionName_SelectedChannelFaderAdjust),
                ActionString.ToString(LocalizableStrings.ActionPlugin_AuditionPlugin, LocalizableStrings.ActionWheelTool_FnChannelFamily, LocalizableStrings.ActionName_SelectedChannelFaderReset),
                ActionString.ToString(LocalizableStrings.ActionPlugin_AuditionPlugin, LocalizableStrings.ActionWheelTool_FnChannelFamily, LocalizableStrings.ActionName_FnSelect),
                ActionString.ToString(LocalizableStrings.ActionPlugin_AuditionPlugin, LocalizableStrings.ActionWheelTool_FnChannelFamily, LocalizableStrings.ActionName_TransportReplayMarch)
            }));
        }

        /// <summary>
        /// This method is called on the wheel encoder events.
        /// </summary>
        protected override void OnEncoderEvent(DeviceEncoderEvent deviceEncoderEvent) => AuditionPlugin?.CallSelectionJog(deviceEncoderEvent.Clicks, deviceEncoderEvent.IsFnPressed(), false);
    }
}

namespace Zalbevan.AuditionPlugin
{
    using System;

    /// <summary>
    /// Action names, descriptions and wheel-tool keys, in English; the host localizes them.
    /// </summary>
    public static class LocalizableStrings
    {
        public const String ActionName_ChannelFaderAdjust = "Channel Fader";

        public const String ChannelFaderAdjustDescriptionStart = "Adjust Channel ";

        public const String ChannelFaderAdjustDescriptionEnd = " Fader";

        public const String ActionName_ChannelFaderReset = "Channel Fader Reset";

        public const String ChannelFaderResetDescriptionStart = "Reset Channel ";

        public const String ChannelFaderResetDescriptionEnd = " Fader";

        /// <summary>
        /// Handed back as the track parameter, so it is the selected channel's number.
        /// </summary>
        public const String ActionName_SelectedChannelFaderAdjust = AuditionApi.MaxTrackNumber;

        public const String ActionDescription_SelectedChannelFaderAdjust = "Adjust Selected Channel Fader";

        /// <summary>
        /// Handed back as the track parameter, so it is the selected channel's number.
        /// </summary>
        public const String ActionName_SelectedChannelFaderReset = AuditionApi.MaxTrackNumber;

        public const String ActionDescription_SelectedChannelFaderReset = "Reset Selected Channel Fader";

        public const String ActionName_FnEnable = "Enable";

        public const String ActionName_FnSolo = "Solo";

        public const String ActionName_FnRecord = "Record";

        public const String ActionName_FnFunction1 = "Function 1";

        public const String ActionName_FnFunction2 = "Function 2";

        public const String ActionName_FnFunction3 = "Function 3";

        public const String ActionName_FnSelect = "Select";

        public const String ActionName_FnChannelsChangeEnable = "Channel Enable";

        public const String ActionName_FnChannelsChangeSolo = "Channel Solo";

        public const String ActionName_FnChannelsChangeRecord = "Channel Record";

        public const String ActionName_FnChannelsChangeFunction1 = "Channel Function 1";

        public const String ActionName_FnChannelsChangeFunction2 = "Channel Function 2";

        public const String ActionName_FnChannelsChangeFunction3 = "Channel Function 3";

        public const String ActionName_FnChannelsChangeSelect = "Selected Channel";

        public const String ActionName_FnChannelObjectPart1 = "Toggle Channel ";

        public const String ActionName_FnChannelObjectPart2 = " ";

        public const String ActionName_FnChannelObjectPart3 = " State";

        public const String ActionDescription_FnChannelTogglePart1 = "Toggle Selected Channel ";

        public const String ActionName_TransportReplayMarch = "Transport Replay March";

        public const String ActionPlugin_AuditionPlugin = "AuditionPlugin";

        public const String ActionWheelTool_FnChannelFamily = "Channel";

        public const String WheelTool_IsCycling = "IsCycling";

        public const String WheelTool_Normal = "Normal";

        public const String WheelTool_ActionNameSeparator = ";";
    }
}

namespace Zalbevan.AuditionPlugin
{
    using System;

    /// <summary>
    /// The text protocol with the editor's bridge. A GetChannels reply holds one row a channel,
    /// rows apart by newlines: index,id,name,flags,fader level,pan,aux send,tick count,
    /// then that many tick values; the six flags are apart by FlagListDelimiter.
    /// </summary>
    public static class AuditionApi
    {
        public const String GetChannelsCommand = "GetChannels";

        public const Char ListDelimiter = ',';

        public const Char FlagListDelimiter = ':';

        public const Char ListSemicolonDelimiter = ';';

        public const String One = "1";

        /// <summary>
        /// The number of the selected channel, the one the editor reports with index -1.
        /// </summary>
        public const String MaxTrackNumber = "8";

        public const String SetTrackCommand = "SetTrack ";

        public const String AdjustTrackFaderByTicksCommand = "AdjustTrackFaderByTicks ";

        public const String SetTrackFaderCommand = "SetTrackFader ";

        public const String ResetTrackFaderCommandSuffix = " 0";

        public const String CouldNotParseErrorMessageFirstPart = "Could not parse the channel row '";

        public const String CouldNotParseErrorMessageLastPart = "'.";

        public const String InvalidTrackParameterErrorMessage = "Invalid track parameter '";

        public const String UpdateMixerChannelsMessage = "', or its channel is not known: the mixer channels are read again when the editor reports a change.";
    }
}

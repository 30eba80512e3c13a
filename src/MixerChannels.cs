/*
 * Keeps a cached snapshot of up to eight Audition mixer channels and sends fader and channel-state
 * changes through a control-surface connection. Init stores the connection, which every later call
 * uses. Update clears the snapshot and rebuilds it by parsing one text row per channel from a
 * channels query. The change, reset and toggle methods resolve a 1-based track parameter against
 * that snapshot, send one command per action and write the parsed reply back into the cached
 * channel. The Get...Parameters methods lazily build and cache the action parameter lists whose
 * names those methods later parse.
 */
using System;
using System.Collections.Generic;

namespace Zalbevan.AuditionPlugin
{
    /// <summary>
    /// Represents the MixerChannels that provide specific activities.
    /// </summary>
    public class MixerChannels
    {
        /// <summary>
        /// Holds one parsed row of the channels response; Update builds it only after checking
        /// every numeric column and the flag count.
        /// </summary>
        private class MixerChannel
        {
            private int _id;

            private string _name;

            public int Id { get => _id; set => _id = value; }

            public string Name { get => _name; set => _name = value; }

            /// <summary>
            /// Returns the channel's own array rather than a copy, so ToggleChannelState writes
            /// replies straight into the state that the Is... properties read.
            /// </summary>
            public int[] Flags => _flags;

            /// <summary>
            /// Flags are read by position, with zero meaning off and any other value on; Update
            /// only builds a channel whose flag array has exactly six entries, so indexes 0 to 5
            /// are in range.
            /// </summary>
            public bool IsMuted => Flags[0] != 0;

            public bool IsSoloed => Flags[1] != 0;

            public bool IsArmed => Flags[2] != 0;

            public bool IsSelected => Flags[3] != 0;

            public bool IsRecording => Flags[4] != 0;

            public bool IsMonitored => Flags[5] != 0;

            private double _faderLevel;

            public double FaderLevel { get => _faderLevel; set => _faderLevel = value; }

            private int _pan;

            public int Pan { get => _pan; set => _pan = value; }

            private int _auxSend;

            public int AuxSend { get => _auxSend; set => _auxSend = value; }

            private double[] _levels;

            public double[] Levels { get => _levels; set => _levels = value; }

            /// <summary>
            /// The constructor replaces this default array with its flags argument, so the array a
            /// channel uses is whatever Update passed in.
            /// </summary>
            private readonly int[] _flags = new int[_channelFlagCount];

            public MixerChannel(int id, string name, int[] flags, double faderLevel, int pan, int auxSend, double[] levels)
            {
                Id = id;
                Name = name;
                _flags = flags;
                FaderLevel = faderLevel;
                Pan = pan;
                AuxSend = auxSend;
                Levels = levels;
            }
        }

        /// <summary>
        /// Set by Init; Update and the fader and toggle methods send every command through it, so
        /// Init has to run before them.
        /// </summary>
        private ControlSurfaceConnection _controlSurfaceConnection;

        /// <summary>
        /// Slots 0 to 6 take rows with device index 0 to 6, and slot 7 takes the row with index -1;
        /// an empty slot means no valid row for it arrived in the last Update.
        /// </summary>
        private MixerChannel[] _tracks = new MixerChannel[8];

        private const int _getChannelCommandResponseColumnCount = 7;

        private const int _channelFlagCount = 6;

        /// <summary>
        /// Initialize the class
        /// </summary>
        public void Init(ControlSurfaceConnection controlSurfaceConnection)
        {
            _controlSurfaceConnection = controlSurfaceConnection;
        }

        /// <summary>
        /// Updates the channels
        /// </summary>
        public void Update()
        {
            // Clearing first keeps channels from an earlier response from surviving when their
            // rows are now missing or invalid.
            Reset();
            // Rows are separated by newlines only, so a channel name may contain spaces.
            var tracksResponse = _controlSurfaceConnection.SendAndReceive(AuditionApi.GetChannelsCommand).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            for (var r = 0; r < tracksResponse.Length; r++)
            {
                var text = tracksResponse[r];
                var trackResponse = text.SplitCsv(AuditionApi.ListDelimiter);
                // A row needs the eight fixed columns plus exactly as many trailing tick values as
                // column 7 announces; for example a count of 3 needs 11 columns in total, so 10 or
                // 12 fails. Columns 2 and 3 hold the name and the flag list and are not checked
                // here.
                if (trackResponse.Length < 8 || !int.TryParse(trackResponse[0], out var index) || !int.TryParse(trackResponse[1], out var id) || !trackResponse[4].TryParseDouble(out var faderLevel) || !int.TryParse(trackResponse[5], out var pan) || !int.TryParse(trackResponse[6], out var auxSend) || !int.TryParse(trackResponse[7], out var faderTicksCount) || trackResponse.Length != 8 + faderTicksCount)
                {
                    WarnCouldNotParse();
                    continue;
                }
                // Rows with index 7 or more pass validation but are dropped without a warning.
                if (index < 7)
                {
                    // The flag column is itself a list and must yield exactly six entries, one for
                    // each Is... property.
                    var flagsResponse = trackResponse[3].SplitCsv(AuditionApi.FlagListDelimiter);
                    if (flagsResponse.Length != _channelFlagCount)
                    {
                        WarnCouldNotParse();
                        continue;
                    }
                    var stateArray = new int[flagsResponse.Length];
                    for (var i = 0; i < stateArray.Length; i++)
                    {
                        // Only an exact match with AuditionApi.One counts as set; any other text
                        // becomes 0.
                        stateArray[i] = flagsResponse[i].Equals(AuditionApi.One) ? 1 : 0;
                    }
                    // The rest of the trackResponse contains the fader level values.
                    var faderDBArray = new double[faderTicksCount];
                    for (var i = 0; i < faderTicksCount; i++)
                    {
                        // A bad tick value only triggers a warning: its entry keeps the default 0
                        // and the channel is still stored.
                        if (trackResponse[8 + i].TryParseDouble(out var tick))
                        {
                            faderDBArray[i] = tick;
                        }
                        else
                        {
                            WarnCouldNotParse();
                        }
                    }
                    var track = new MixerChannel(id, trackResponse[2], stateArray, faderLevel, pan, auxSend, faderDBArray);
                    // Index -1 is stored in the last slot, which TryGetTrack reaches with the
                    // parameter "8".
                    var slot = index == -1 ? 7 : index;
                    _tracks[slot] = track;
                }

                // Declared inside the loop so it captures the current row text for the warning
                // message.
                void WarnCouldNotParse() => Tracer.Warning($"{AuditionApi.CouldNotParseErrorMessageFirstPart}{text}{AuditionApi.CouldNotParseErrorMessageLastPart}");
            }
        }

        /// <summary>
        /// Resets the MixerChannels array
        /// </summary>
        public void Reset()
        {
            for (var i = 0; i < _tracks.Length; i++)
            {
                _tracks[i] = null;
            }
        }

        /// <summary>
        /// Finds the correct track and returns it
        /// </summary>
        private bool TryGetTrack(string parameter, out MixerChannel track)
        {
            // The parameter is 1-based: "1" maps to slot 0 and "8" to slot 7, while "0", "9" or
            // non-numeric text logs a warning and fails.
            if (!int.TryParse(parameter, out var index) || (index -= 1) < 0 || index > 7)
            {
                Tracer.Warning($"{AuditionApi.InvalidTrackParameterErrorMessage}{parameter}{AuditionApi.UpdateMixerChannelsMessage}");
                track = null;
                return false;
            }
            track = _tracks[index];
            // A valid number whose slot is empty still fails, but without a warning.
            return track != null;
        }

        private PluginActionParameter[] _changeChannelFaderValueParameters;

        private PluginActionParameter[] _resetChangeChannelFaderValueParameters;

        /// <summary>
        /// Gets the parameters to change fader values per track
        /// </summary>
        public PluginActionParameter[] GetChangeChannelFaderValueParameters(LocalizationEngine localization)
        {
            // The list is built once and cached, so the localization passed to the first call
            // fixes the strings for every later call.
            if (_changeChannelFaderValueParameters is null)
            {
                _changeChannelFaderValueParameters = new PluginActionParameter[8];
                var subgroupName = CommonStrings.CameraControls;
                var actionname = LocalizableStrings.ActionName_ChannelFaderAdjust;
                // Entries 0 to 6 are named "1" to "7", the same 1-based text that
                // ChangeChannelFaderValue passes to TryGetTrack.
                for (var i = 0; i < 7; i++)
                {
                    _changeChannelFaderValueParameters[i] = new PluginActionParameter($"{i + 1}", localization.GetString($"{LocalizableStrings.ChannelFaderAdjustDescriptionStart}{i + 1}{LocalizableStrings.ChannelFaderAdjustDescriptionEnd}"), $"{localization.GetString(subgroupName)}{CommonStrings.SubgroupSeparator}{localization.GetString(actionname)}");
                }
                // SelectedChannelFaderValueParameters
                _changeChannelFaderValueParameters[7] = new PluginActionParameter(LocalizableStrings.ActionName_SelectedChannelFaderAdjust, localization.GetString(LocalizableStrings.ActionDescription_SelectedChannelFaderAdjust), $"{localization.GetString(subgroupName)}{CommonStrings.SubgroupSeparator}{localization.GetString(actionname)}");
            }
            return _changeChannelFaderValueParameters;
        }

        /// <summary>
        /// Gets the parameters to reset fader values
        /// </summary>
        public PluginActionParameter[] GetResetChangeChannelFaderValueParameters(LocalizationEngine localization)
        {
            // Uses the same lazy caching as the fader-adjust list; the localization from the first
            // call is the one kept.
            if (_resetChangeChannelFaderValueParameters is null)
            {
                _resetChangeChannelFaderValueParameters = new PluginActionParameter[8];
                var subgroupName = CommonStrings.CameraControls;
                var actionname = LocalizableStrings.ActionName_ChannelFaderReset;
                for (var i = 0; i < 7; i++)
                {
                    _resetChangeChannelFaderValueParameters[i] = new PluginActionParameter($"{i + 1}", localization.GetString($"{LocalizableStrings.ChannelFaderResetDescriptionStart}{i + 1}{LocalizableStrings.ChannelFaderResetDescriptionEnd}"), $"{localization.GetString(subgroupName)}{CommonStrings.SubgroupSeparator}{localization.GetString(actionname)}");
                }
                // SelectedChannelFaderResetParameter
                _resetChangeChannelFaderValueParameters[7] = new PluginActionParameter(LocalizableStrings.ActionName_SelectedChannelFaderReset, localization.GetString(LocalizableStrings.ActionDescription_SelectedChannelFaderReset), $"{localization.GetString(subgroupName)}{CommonStrings.SubgroupSeparator}{localization.GetString(actionname)}");
            }
            return _resetChangeChannelFaderValueParameters;
        }

        /// <summary>
        /// Changes a channels fader value
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="diff"></param>
        public void ChangeChannelFaderValue(string parameter, int diff)
        {
            if (TryGetTrack(parameter, out var track))
            {
                // The track Id, not the slot, identifies the channel to the device; the tick
                // difference follows after a space.
                var message = $"{AuditionApi.AdjustTrackFaderByTicksCommand}{track.Id} {diff}";
                // A reply that parses as a number becomes the cached fader level; otherwise the
                // cached value stays as it was.
                if (_controlSurfaceConnection.SendAndReceive(message).TryParseDouble(out var response))
                {
                    track.FaderLevel = response;
                }
            }
        }

        /// <summary>
        /// Resets a channels fader value
        /// </summary>
        public void ResetChannelFaderValue(string parameter)
        {
            if (TryGetTrack(parameter, out var track))
            {
                // Sends the set-fader command for the track's Id with the reset suffix, then
                // caches the level that the reply reports.
                var message = $"{AuditionApi.SetTrackFaderCommand}{track.Id}{AuditionApi.ResetTrackFaderCommandSuffix}";
                if (_controlSurfaceConnection.SendAndReceive(message).TryParseDouble(out var response))
                {
                    track.FaderLevel = response;
                }
            }
        }

        private PluginActionParameter[] _toggleChannelStateParameters;

        /// <summary>
        /// Gets the parameters to toggle middle button channel state
        /// </summary>
        public PluginActionParameter[] GetToggleChannelStateParameters(LocalizationEngine localization)
        {
            if (_toggleChannelStateParameters is null)
            {
                var listPluginActionParameter = new List<PluginActionParameter>();
                var functionNames = new string[] { LocalizableStrings.ActionName_FnEnable, LocalizableStrings.ActionName_FnSolo, LocalizableStrings.ActionName_FnRecord, LocalizableStrings.ActionName_FnFunction1, LocalizableStrings.ActionName_FnFunction2, LocalizableStrings.ActionName_FnFunction3 };
                var actionSubgroupName = CommonStrings.CameraControls;
                var subgroupNames = new string[] { LocalizableStrings.ActionName_FnChannelsChangeEnable, LocalizableStrings.ActionName_FnChannelsChangeSolo, LocalizableStrings.ActionName_FnChannelsChangeRecord, LocalizableStrings.ActionName_FnChannelsChangeFunction1, LocalizableStrings.ActionName_FnChannelsChangeFunction2, LocalizableStrings.ActionName_FnChannelsChangeFunction3, LocalizableStrings.ActionName_FnChannelsChangeSelect };
                // Each of the six functions gets seven per-track entries plus one MaxTrackNumber
                // entry, giving 48 parameters. Each is named "track;function index" to match what
                // ToggleChannelState parses.
                for (var i = 0; i < functionNames.Length; i++)
                {
                    var functionActionName = functionNames[i];
                    var functionDisplayName = subgroupNames[i];
                    for (var j = 1; j <= 7; j++)
                    {
                        listPluginActionParameter.Add(new PluginActionParameter($"{j};{i}", localization.GetString($"{LocalizableStrings.ActionName_FnChannelObjectPart1}{j}{LocalizableStrings.ActionName_FnChannelObjectPart2}{functionActionName}{LocalizableStrings.ActionName_FnChannelObjectPart3}"), $"{localization.GetString(actionSubgroupName)}{CommonStrings.SubgroupSeparator}{localization.GetString(functionDisplayName)}"));
                    }
                    // The extra entry for each function is grouped under the seventh subgroup
                    // name, which the loop index never reaches because there are only six function
                    // names.
                    listPluginActionParameter.Add(new PluginActionParameter($"{AuditionApi.MaxTrackNumber};{i}", localization.GetString($"{LocalizableStrings.ActionDescription_FnChannelTogglePart1}{functionActionName}{LocalizableStrings.ActionName_FnChannelObjectPart3}"), $"{localization.GetString(actionSubgroupName)}{CommonStrings.SubgroupSeparator}{localization.GetString(subgroupNames[6])}"));
                }
                _toggleChannelStateParameters = listPluginActionParameter.ToArray();
            }
            return _toggleChannelStateParameters;
        }

        /// <summary>
        /// Toggles the state for a button.
        /// </summary>
        public void ToggleChannelState(string parameter)
        {
            // The parameter has the form "track;flag index"; for example "3;1" targets slot 2 and
            // flag index 1, the IsSoloed position.
            var parts = parameter.SplitCsv(AuditionApi.ListSemicolonDelimiter);

            // A malformed part, an out-of-range or empty track, or a flag index outside 0 to 5
            // ends here with a warning.
            if (parts.Length != 2 || !TryGetTrack(parts[0], out var track) || !int.TryParse(parts[1], out var stateIndex) || stateIndex < 0 || stateIndex >= _channelFlagCount)
            {
                Tracer.Warning($"{AuditionApi.InvalidTrackParameterErrorMessage}{parameter}{AuditionApi.UpdateMixerChannelsMessage}");
                return;
            }
            var message = $"{AuditionApi.SetTrackCommand}{track.Id} {stateIndex}";
            // The reply is the new state as an integer; a non-numeric reply leaves the cached flag
            // unchanged and logs nothing.
            if (!int.TryParse(_controlSurfaceConnection.SendAndReceive(message), out var state))
            {
                return;
            }
            // Any integer is stored as is; the Is... properties treat every nonzero value as on.
            track.Flags[stateIndex] = state;
        }
    }
}

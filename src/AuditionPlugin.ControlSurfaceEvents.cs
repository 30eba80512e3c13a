/*
 * Connects the plugin to the control surface connection and the client application, and routes
 * what comes back from them. Load initialises the mixer channel helper, attaches the event
 * handlers and computes the first status. Connect, disconnect, activation and stop events then
 * recompute that status, and each connect also replays a level-meter message. Incoming surface
 * messages are handled on new tasks. RunCommand and ApplyAdjustment map names to mixer calls, API
 * commands, text sent to the surface or RUN_ACTION actions, and pass anything unknown to the base
 * class.
 */
namespace Zalbevan.AuditionPlugin
{
    using System;
    using System.Threading.Tasks;

    public partial class AuditionPlugin
    {
        /// <summary>
        /// Passed as the link argument of every error status set by UpdatePluginStatus; it holds
        /// two comma-separated event identifiers.
        /// </summary>
        private readonly String pluginStatusLink = "com.adobe.audition.sequence.audioTrackMuteStateChanged,com.adobe.audition.levelMeterReport.pro.levelMeterMaster";

        /// <summary>
        /// Cannot make surface calls until Load hands it the connection through Init; every mixer
        /// command, fader adjustment and channel event goes through this one instance.
        /// </summary>
        private MixerChannels mixerChannels = new MixerChannels();

        /// <summary>
        /// These four names are handed to ExecuteCommand by the custom and static commands in
        /// RunCommand, whatever parameter those commands carried.
        /// </summary>
        private const String API_FIXED_TABLE = "FixedTable";

        private const String API_FIXED_PARAMETERS = "FixedParameters";

        private const String API_STATIC_PARAMETERS = "StaticParameters";

        private const String API_STATIC_TABLE = "StaticTable";

        /// <summary>
        /// Matches no case in RunCommand, so each RUN_ACTION call from ApplyAdjustment falls to
        /// base.RunCommand with the action name as its parameter.
        /// </summary>
        private const String RUN_ACTION = "com.adobe.Zalbevan.RunAction";

        public override void Load()
        {
            base.Load();

            // Init runs before any handler is attached, so no surface event can reach
            // mixerChannels before it holds the connection.
            this.mixerChannels.Init(base.ControlSurfaceConnection);

            base.ControlSurfaceConnection.Connected += this.OnControlSurfaceConnected;
            base.ControlSurfaceConnection.Disconnected += this.OnControlSurfaceDisconnected;
            base.ControlSurfaceConnection.EventReceived += this.OnControlSurfaceEventReceived;
            base.ClientApplication.ApplicationActivated += this.OnApplicationActivated;
            base.ClientApplication.ApplicationStopped += this.OnApplicationStopped;

            // Status is computed here once, and afterwards only when the connection or the client
            // application raises one of the events above.
            this.UpdatePluginStatus();
        }

        public override void Unload() => base.Unload();

        /// <summary>
        /// Reads only the first ';'-separated field of the message; the message replayed by
        /// ProcessInitialEvents starts with levelMeterMaster and so resets the mixer channels. This
        /// runs on a background task, so any exception is caught and logged here instead of
        /// escaping the task.
        /// </summary>
        public void ProcessControlSurfaceEvents(String message)
        {
            try
            {
                var eventId = message.SplitCsv(';')[0];

                if (eventId == "levelMeterMaster")
                {
                    this.mixerChannels.Reset();
                }
                else if (eventId == "audioTrackMuteStateChanged")
                {
                    this.mixerChannels.Update();
                }
                else
                {
                    // Ignored
                    Tracer.Warning($"Ignored message '{message}' as the event was not recognised.");
                }
            }
            catch (Exception ex)
            {
                Tracer.Error("Unexpected Exception", ex);
            }
        }

        /// <summary>
        /// Dispatches on the exact command name. Names not listed, including RUN_ACTION, the
        /// KeyPress command and the DIRECTION command, go unchanged to the base class with their
        /// parameter.
        /// </summary>
        public override void RunCommand(String commandName, String parameter)
        {
            switch (commandName)
            {
                case "com.adobe.Zalbevan.ApplyCommand":
                    this.ApplyCommand(parameter);
                    break;

                case "com.adobe.Zalbevan.Keypad":
                    this.ToggleSelectionMode();
                    break;

                case "com.adobe.Zalbevan.ToggleChannelState":
                    this.mixerChannels.ToggleChannelState(parameter);
                    break;

                case "com.adobe.Zalbevan.ResetChannelFaderValue":
                    this.mixerChannels.ResetChannelFaderValue(parameter);
                    break;

                case "com.adobe.Zalbevan.CallApi":
                    // Here the parameter itself is the command name given to ExecuteCommand.
                    base.ExecuteCommand(parameter);
                    break;

                case "custom.CallApiTable":
                    base.ExecuteCommand(AuditionPlugin.API_FIXED_TABLE);
                    break;

                case "custom.CallApi":
                    base.ExecuteCommand(AuditionPlugin.API_FIXED_PARAMETERS);
                    break;

                case "static.CallApi":
                    base.ExecuteCommand(AuditionPlugin.API_STATIC_PARAMETERS);
                    break;

                case "static.CallApiTable":
                case "static.CallApiList":
                case "static.CallApiGrid":
                    base.ExecuteCommand(AuditionPlugin.API_STATIC_TABLE);
                    break;

                default:
                    base.RunCommand(commandName, parameter);
                    break;
            }
        }

        /// <summary>
        /// Most cases use only the sign of diff: a negative value picks the first action, and zero
        /// or a positive value picks the second. One action runs per call whatever the magnitude,
        /// so diff -5 on custom.zoomTime runs ZoomOutTime once, and diff 0 runs ZoomInTime. Unknown
        /// names, including the playhead name sent by MovePlayhead, fall through to the base class.
        /// </summary>
        public override void ApplyAdjustment(String adjustmentName, String parameter, Int32 diff)
        {
            switch (adjustmentName)
            {
                case "channel._Fader":
                    this.mixerChannels.ChangeChannelFaderValue(parameter, diff);
                    break;

                case "custom.CCallApi":
                    // These two cases send the raw diff to the surface as text; for example, diff
                    // 3 sends "flash 3".
                    base.ControlSurfaceConnection.Send($"flash {diff}");
                    break;

                case "custom.Cr_":
                    base.ControlSurfaceConnection.Send($"ledset {diff}");
                    break;

                case "com.adobe.Audition.JogCallSelection":
                    // selectionMode serves as jogStarted, so when selection mode is off the jog
                    // only clears the jog state and moves the playhead by diff.
                    this.CallSelectionJog(diff, this.selectionMode, isAdjustment: true);
                    break;

                case "custom.IncCh":
                    this.RunCommand(RUN_ACTION, (diff < 0) ? "DeselectChannel" : "SelectChannel");
                    break;

                case "custom.imageWidth":
                    this.RunCommand(RUN_ACTION, (diff < 0) ? "DecreaseWidth" : "IncreaseWidth");
                    break;

                case "custom.punchInOut":
                    this.RunCommand(RUN_ACTION, (diff < 0) ? "PunchOut" : "PunchIn");
                    break;

                case "custom.scrub":
                    this.RunCommand(RUN_ACTION, (diff < 0) ? "Unscrub" : "Scrub");
                    break;

                case "custom.selectCh":
                    this.RunCommand(RUN_ACTION, (diff < 0) ? "PreviousChannel" : "NextChannel");
                    break;

                case "custom.selectVerticalNode":
                    this.RunCommand(RUN_ACTION, (diff < 0) ? "DecreaseHeight" : "IncreaseHeight");
                    break;

                case "custom.selectHorizontalNode":
                    this.RunCommand(RUN_ACTION, (diff < 0) ? "PreviousNode" : "NextNode");
                    break;

                case "custom.zoomTime":
                    this.RunCommand(RUN_ACTION, (diff < 0) ? "ZoomOutTime" : "ZoomInTime");
                    break;

                case "custom.zoomAmplitude":
                    this.RunCommand(RUN_ACTION, (diff < 0) ? "ZoomOutAmplitude" : "ZoomInAmplitude");
                    break;

                case "custom.nudgeClip":
                    this.RunCommand(RUN_ACTION, (diff < 0) ? "NudgeClipLeft" : "NudgeClipRight");
                    break;

                case "custom.trackVolume":
                    this.RunCommand(RUN_ACTION, (diff < 0) ? "DecreaseTrackVolume" : "IncreaseTrackVolume");
                    break;

                case "custom.trackPan":
                    this.RunCommand(RUN_ACTION, (diff < 0) ? "PanLeft" : "PanRight");
                    break;

                case "custom.selectMarker":
                    this.RunCommand(RUN_ACTION, (diff < 0) ? "PreviousMarker" : "NextMarker");
                    break;

                case "custom.selectClip":
                    this.RunCommand(RUN_ACTION, (diff < 0) ? "PreviousClip" : "NextClip");
                    break;

                case "custom.selectTrack":
                    this.RunCommand(RUN_ACTION, (diff < 0) ? "PreviousTrack" : "NextTrack");
                    break;

                case "custom.scrollVertical":
                    this.RunCommand(RUN_ACTION, (diff < 0) ? "ScrollUp" : "ScrollDown");
                    break;

                case "custom.scrollHorizontal":
                    this.RunCommand(RUN_ACTION, (diff < 0) ? "ScrollLeft" : "ScrollRight");
                    break;

                default:
                    base.ApplyAdjustment(adjustmentName, parameter, diff);
                    break;
            }
        }

        /// <summary>
        /// The spectral list comes from a cached script call, the three mixer lists come from
        /// mixerChannels using the plugin's localization, and every other action is answered by the
        /// base class.
        /// </summary>
        public override PluginActionParameter[] GetActionParameterValues(String actionName)
        {
            switch (actionName)
            {
                case "SpectralAnalysis":
                    return this.GetSpectralAnalysisParameters();

                case "ChangeChannelFaderValue":
                    return this.mixerChannels.GetChangeChannelFaderValueParameters(base.Localization);

                case "ResetChangeChannelFaderValue":
                    return this.mixerChannels.GetResetChangeChannelFaderValueParameters(base.Localization);

                case "ToggleChannelState":
                    return this.mixerChannels.GetToggleChannelStateParameters(base.Localization);

                default:
                    return base.GetActionParameterValues(actionName);
            }
        }

        private void OnControlSurfaceConnected(Object sender, EventArgs e)
        {
            // A new task is started to prevent blocking the event handler.
            Helpers.StartNewTask(this.ProcessInitialEvents, TaskCreationOptions.DenyChildAttach);

            // The installed client's language code uses underscores, and replacing them gives the
            // hyphenated form passed to SetCurrentLanguage; for example, en_US becomes en-US.
            base.Localization.SetCurrentLanguage(base.AdobeClientApplication.LatestInstalledVersion.Language.Replace("_", "-"));

            this.UpdatePluginStatus();
        }

        private void OnControlSurfaceDisconnected(Object sender, EventArgs e) => this.UpdatePluginStatus();

        /// <summary>
        /// Checks run in a fixed order, and the first one that fails sets an Error status and
        /// returns. Normal is reported, with no message or link, only when all checks pass. A down
        /// connection counts only while the client application is running, so with the application
        /// stopped and the surface disconnected the status is still Normal.
        /// </summary>
        private void UpdatePluginStatus()
        {
            if (base.ClientApplication.GetApplicationStatus() == ApplicationStatus.NotInstalled)
            {
                base.OnPluginStatusChanged(PluginStatus.Error, base.Localization.GetString("Adobe Audition is not installed or you have an unsupported version."), this.pluginStatusLink);
                return;
            }

            // Both the control surface plugin and the panel must be installed; if either is
            // missing, the same message is given.
            if (!base.ControlSurfaceInstalled() || !base.CepPanelInstalled())
            {
                base.OnPluginStatusChanged(PluginStatus.Error, base.Localization.GetString("Bridge plugin is missing or not registered with Zalbevan Desktop."), this.pluginStatusLink);
                return;
            }

            // Check if the plugin is connected to the control surface
            if (base.ClientApplication.IsRunning() && !base.ControlSurfaceConnection.IsConnected)
            {
                base.OnPluginStatusChanged(PluginStatus.Error, base.Localization.GetString("Zalbevan Desktop is not connected."), this.pluginStatusLink);
                return;
            }

            base.OnPluginStatusChanged(PluginStatus.Normal, null, null);
        }

        /// <summary>
        /// Leaving selection mode sends an Escape key press and clears the jog state before the
        /// flag flips; entering selection mode only flips the flag.
        /// </summary>
        private void ToggleSelectionMode()
        {
            if (this.selectionMode)
            {
                this.RunCommand("com.adobe.Zalbevan.KeyPress", "Escape");
                this.ResetJogState();
            }
            this.selectionMode = !this.selectionMode;
        }

        /// <summary>
        /// Each message gets its own task with child attachment denied; ProcessControlSurfaceEvents
        /// logs its own exceptions because of this.
        /// </summary>
        private void OnControlSurfaceEventReceived(Object sender, ControlSurfaceEventArgs e) => Helpers.StartNewTask(() => this.ProcessControlSurfaceEvents(e.Message), TaskCreationOptions.DenyChildAttach);

        private void OnApplicationActivated(Object sender, ClientApplicationChangedEventArgs e) => this.UpdatePluginStatus();

        private void OnApplicationStopped(Object sender, ClientApplicationChangedEventArgs e) => this.UpdatePluginStatus();

        /// <summary>
        /// The first field of this fixed message is levelMeterMaster, so each connection resets the
        /// mixer channels; ProcessControlSurfaceEvents never reads the remaining fields.
        /// </summary>
        private void ProcessInitialEvents() => this.ProcessControlSurfaceEvents("levelMeterMaster;com.adobe.audition.levelMeterReport.pro.levelMeterMaster;com.adobe.audition.sequence.audioTrackMuteStateChanged;com.adobe.audition.sequence.audioTrackMuteStateChanged");
    }
}

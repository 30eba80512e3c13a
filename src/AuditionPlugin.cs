/*
 * Declares the plugin's base class and the zone type used by jog selection, and supplies the
 * spectral analysis parameter list. The base class's cached-parameter helper receives a fetch
 * delegate that sends a script and ParseParameters, which turns the script's reply into parameters
 * and regroups them from an embedded CSV table. ApplyCommand builds a script from its argument.
 */
namespace Zalbevan.AuditionPlugin
{
    using System;
    using System.Collections.Generic;

    public partial class AuditionPlugin : ControlSurfacePlugin
    {
        private PluginActionParameter[] spectrumParameters;

        /// <summary>
        /// Both fields are passed by reference to GetCachedParameters, which can therefore store
        /// the parsed array and the flag on this instance.
        /// </summary>
        private PluginActionParameter[] cachedParameters;
        private Boolean parametersCached;

        /// <summary>
        /// Start is the zero value, so a JogZone field that was never assigned reads as Start.
        /// </summary>
        private enum JogZone
        {
            Start,
            Middle,
            End,
        }

        private PluginActionParameter[] GetSpectrumParameters()
        {
            if (this.spectrumParameters is null)
            {
                var parameters = new List<PluginActionParameter>();

                var actionNames = new String[] { "SpectralAnalyzer", "StudioSpectre", "SonoGram", "Spectrum", "StudioSpectrum" };
                for (Int32 i = 0; i < actionNames.Length; i++)
                {
                    var actionSafeName = actionNames[i];
                    var displayName = actionSafeName.FirstCharToUpper();
                    parameters.Add(new PluginActionParameter("R - " + actionSafeName, "R - " + displayName + " (dB)", "Spectral Analysis"));

                    for (var number = 1; number < 8; number++)
                    {
                        var fieldName = number + " - " + actionSafeName;
                        parameters.Add(new PluginActionParameter(fieldName, "R - " + number + " - " + displayName + " (dB)", "Spectral Analysis"));
                    }
                }
                this.spectrumParameters = parameters.ToArray();
            }
            return this.spectrumParameters;
        }

        private void RunScriptAction(String action)
        {
            var parts = action.SplitCsv(',');
            if (parts.Length == 2)
            {
                var script = $"({parts[0]} {parts[1]}) [S^^potudioSp @ctre]";
                base.SendCepScript(script);
                return;
            }
            Tracer.Warning($"Ignoring action '{action}'.");
        }

        private PluginActionParameter[] GetSpectralAnalysisParameters() => base.GetCachedParameters(API_DYNAMIC_PARAMETERS, ref this.parametersCached, ref this.cachedParameters, this.FetchParametersData, this.ParseParameters);

        private const String GET_PARAMETERS_SCRIPT = "CallEvent('[SpectralAnalyzer] - SpectrogramAndWaveformView - StudioSpectrum - DB MinMax')";

        private const String API_DYNAMIC_PARAMETERS = "CallEvent('[SpectralAnalyzer_startIndex]_[SpectralAnalyzer_endIndex]')";

        private String FetchParametersData() => base.SendCepScript(GET_PARAMETERS_SCRIPT);

        /// <summary>
        /// Expects comma-separated entries, each a ';'-separated list whose second field is the
        /// parameter id; the first field is not read.
        /// </summary>
        private PluginActionParameter[] ParseParameters(String data)
        {
            var parameters = new List<PluginActionParameter>();
            var skippedIds = new List<String>() { "R - ", "0" };
            var block_field_lookup = new Dictionary<String, String[]>();

            // Loads the embedded CommandName.csv into a lookup keyed by the lowercased join of its
            // first and fourth columns; a repeated key makes Add throw.
            using (var stream = base.Assembly.GetStream("CommandName.csv"))
            using (var textfieldParser = new Microsoft.VisualBasic.FileIO.TextFieldParser(stream)
            {
                TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited,
                Delimiters = new String[] { "," },
            })
            {
                while (!textfieldParser.EndOfData)
                {
                    var parts = textfieldParser.ReadFields();
                    block_field_lookup.Add(String.Concat(parts[0], parts[3]).ToLower(), parts);
                }
            }

            var adjustables = data.SplitCsv(',');
            foreach (var adjustable in adjustables)
            {
                var parts = adjustable.Trim().SplitCsv(';');
                // Entries with fewer than two fields are logged and skipped.
                if (parts.Length < 2)
                {
                    Tracer.Warning("Ignoring [" + adjustable + "] as not enough data.");
                    continue;
                }

                if (!skippedIds.Contains(parts[1]))
                {
                    var id = parts[1];
                    // An id such as Mixer.Volume splits at its first dot, with the group taken
                    // from Mixer and the name from Volume, both passed through SplitWords. With no
                    // dot, or a dot at position 0, the whole id is the name and the group is
                    // Unspecified.
                    var dot = id.IndexOf('.');
                    var name = dot > 0 ? id.Substring(dot + 1).SplitWords() : id;
                    var group = dot > 0 ? id.Substring(0, dot).SplitWords() : "Unspecified";
                    var key = String.Concat(group, name).ToLower();

                    // A matching CSV row can replace the group with its second column and then
                    // append its third column as a subgroup after SubgroupSeparator; empty columns
                    // leave the group unchanged.
                    if (block_field_lookup.ContainsKey(key))
                    {
                        var values = block_field_lookup[key];
                        if (!values[1].IsNullOrEmpty()) { group = values[1]; }
                        if (!values[2].IsNullOrEmpty()) { group = $"{group}{CommonStrings.SubgroupSeparator}{values[2]}"; }
                    }

                    // Commas in the name become semicolons before the localization lookup, and the
                    // raw id stays the parameter's identifier.
                    parameters.Add(new PluginActionParameter(id, base.Localization.GetString(name.Replace(',', ';')), base.Localization.GetString(group)));
                }
            }
            Tracer.Trace($"{parameters.Count} Adobe Audition C S parameters.");
            return parameters.ToArray();
        }

        /// <summary>
        /// The argument is placed between the audioTracks brackets exactly as given, and the method
        /// returns whatever SendCepScript replies.
        /// </summary>
        private String ApplyCommand(String command)
        {
            var script =
                "app.project.activeSequence.audioTracks[" + command +
                "].mute = true;";

            return base.SendCepScript(script);
        }
    }
}

/*
 * Checks that spectral analysis parameters are parsed from one reply, grouped, and cached.
 */
namespace Zalbevan.AuditionPlugin.Tests
{
    using System.Linq;
    using Xunit;

    public class SpectralAnalysisTests
    {
        [Fact]
        public void ListIsFetchedOnceGroupedByTableAndCached()
        {
            using (var host = new PluginHost())
            {
                // Of the seven comma-separated entries only four survive, and only bad, which has
                // no semicolon, is reported as ignored.
                host.Connection.SetReply("CallEvent(", "a;SpectralAnalyzer.MinLevel;x, b;StudioSpectre.Scale, c;Spectrum.DbRange, d;NoDot, e;R - ;x, f;0, bad");

                var parameters = host.Plugin.GetActionParameterValues("SpectralAnalysis");

                // A name without a dot falls into Unspecified, and display names split MinLevel
                // into Min Level.
                Assert.Equal(new[] { "SpectralAnalyzer.MinLevel|Min Level|Spectral Analysis/Levels", "StudioSpectre.Scale|Scale|Studio Spectre/Display", "Spectrum.DbRange|Db Range|Spectrum", "NoDot|NoDot|Unspecified" }, parameters.Select(p => $"{p.Name}|{p.DisplayName}|{p.GroupName}"));
                Assert.Contains("Ignoring [ bad]", host.Output);
                Assert.Same(parameters, host.Plugin.GetActionParameterValues("SpectralAnalysis"));
                Assert.Single(host.Connection.Messages, m => m.StartsWith("CallEvent("));
            }
        }
    }
}

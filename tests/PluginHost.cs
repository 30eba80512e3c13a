/*
 * Builds an AuditionPlugin wired to an AuditionApplication and a throwaway install folder, and
 * captures console output for the host's lifetime. The constructor swaps Console.Out and loads the
 * plug-in, Install and Connect drive the bridge, and Dispose restores the writer and removes the
 * folder.
 */
namespace Zalbevan.AuditionPlugin.Tests
{
    using System;
    using System.IO;

    /// <summary>
    /// Joins the plug-in as the example does: AuditionPlugin with an installed AuditionApplication,
    /// a temporary install folder of its own, and standard output kept for reading.
    /// </summary>
    internal sealed class PluginHost : IDisposable
    {
        /// <summary>
        /// Set before the constructor body calls SetOut, so Dispose can put the original writer
        /// back.
        /// </summary>
        private readonly TextWriter previousOutput = Console.Out;

        private readonly StringWriter output = new StringWriter();

        public PluginHost(String language = "en_US")
        {
            Console.SetOut(this.output);
            // A null language leaves LatestInstalledVersion null, which the status tests use for
            // an application that is not installed.
            this.Application = new AuditionApplication { LatestInstalledVersion = language is null ? null : new InstalledVersion(language) };
            this.Plugin = new AuditionPlugin { ClientApplication = this.Application, InstallFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) };
            this.Plugin.Load();
        }

        public AuditionApplication Application { get; }

        public AuditionPlugin Plugin { get; }

        public ControlSurfaceConnection Connection => this.Plugin.ControlSurfaceConnection;

        public String Output => this.output.ToString();

        public void Install()
        {
            this.Plugin.InstallAdmin();
            this.Connect();
            // Cleared so that tests see only the messages sent after the install and connect.
            this.Connection.Messages.Clear();
        }

        public void Connect()
        {
            this.Connection.Connect();
            // Waits for tasks the connection started, so the test asserts only after they finish.
            Helpers.WaitForStartedTasks();
        }

        public void Receive(String message)
        {
            this.Connection.Receive(message);
            Helpers.WaitForStartedTasks();
        }

        public void Dispose()
        {
            Console.SetOut(this.previousOutput);
            if (Directory.Exists(this.Plugin.InstallFolder))
            {
                Directory.Delete(this.Plugin.InstallFolder, true);
            }
        }
    }
}

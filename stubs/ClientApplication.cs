// Stands in for Zalbevan Desktop's plug-in API: the editor as the host sees it. The host stand-in sets
// the installed version and tells it which processes start and stop.
namespace Zalbevan
{
    using System;
    using System.Linq;

    public enum ApplicationStatus
    {
        NotInstalled,
        Installed,
        Running,
    }

    public class ClientApplicationChangedEventArgs : EventArgs
    {
    }

    public abstract class ClientApplication
    {
        private Boolean running;

        public event EventHandler<ClientApplicationChangedEventArgs> ApplicationActivated;

        public event EventHandler<ClientApplicationChangedEventArgs> ApplicationStopped;

        public abstract String GetDisplayName();

        public Boolean IsRunning() => this.running;

        public abstract ApplicationStatus GetApplicationStatus();

        /// <summary>
        /// Only a name among the process or bundle names counts as the editor.
        /// </summary>
        public void ProcessStarted(String name) => this.SetRunning(name, true, this.ApplicationActivated);

        public void ProcessStopped(String name) => this.SetRunning(name, false, this.ApplicationStopped);

        protected abstract String[] GetProcessNames();

        protected abstract String[] GetBundleNames();

        private void SetRunning(String name, Boolean running, EventHandler<ClientApplicationChangedEventArgs> handler)
        {
            if (this.GetProcessNames().Contains(name) || this.GetBundleNames().Contains(name))
            {
                this.running = running;
                handler?.Invoke(this, new ClientApplicationChangedEventArgs());
            }
        }
    }

    public class InstalledVersion
    {
        public InstalledVersion(String language) => this.Language = language;

        public String Language { get; }
    }

    public abstract class AdobeClientApplication : ClientApplication
    {
        public InstalledVersion LatestInstalledVersion { get; set; }

        public override ApplicationStatus GetApplicationStatus() => this.LatestInstalledVersion is null ? ApplicationStatus.NotInstalled : (this.IsRunning() ? ApplicationStatus.Running : ApplicationStatus.Installed);
    }
}

// Stands in for Zalbevan Desktop's plug-in API: the base class that the host loads a plug-in through.
// Installing writes a marker file in InstallFolder; the editor is reached through ControlSurfaceConnection.
namespace Zalbevan
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    public abstract class ControlSurfacePlugin
    {
        private const String CepPanelMarker = "CepPanel.installed";

        private const String ControlSurfaceMarker = "ControlSurfacePlugin.installed";

        public ControlSurfaceConnection ControlSurfaceConnection { get; set; } = new ControlSurfaceConnection();

        public ClientApplication ClientApplication { get; set; }

        public AdobeClientApplication AdobeClientApplication => this.ClientApplication as AdobeClientApplication;

        public LocalizationEngine Localization { get; } = new LocalizationEngine();

        public Assembly Assembly => this.GetType().Assembly;

        /// <summary>
        /// Where the panel and the control-surface plug-in are installed; the host sets it.
        /// </summary>
        public String InstallFolder { get; set; } = Path.Combine(Path.GetTempPath(), "Zalbevan");

        public PluginStatus Status { get; private set; }

        public String StatusMessage { get; private set; }

        public String StatusLink { get; private set; }

        public virtual void Load()
        {
        }

        public virtual void Unload()
        {
        }

        public virtual Boolean InstallAdmin() => false;

        public virtual Boolean UninstallAdmin() => false;

        public virtual void RunCommand(String commandName, String parameter) => this.ControlSurfaceConnection.Send(Message(commandName, parameter));

        public virtual void ApplyAdjustment(String adjustmentName, String parameter, Int32 diff) => this.ControlSurfaceConnection.Send(Message(adjustmentName, parameter, diff));

        public virtual PluginActionParameter[] GetActionParameterValues(String actionName) => null;

        protected Boolean InstallCepPanel() => this.WriteMarker(CepPanelMarker);

        protected Boolean InstallControlSurfacePlugin() => this.WriteMarker(ControlSurfaceMarker);

        protected Boolean UninstallCepPanel() => this.RemoveMarker(CepPanelMarker);

        protected Boolean UninstallControlSurfacePlugin() => this.RemoveMarker(ControlSurfaceMarker);

        protected Boolean CepPanelInstalled() => File.Exists(Path.Combine(this.InstallFolder, CepPanelMarker));

        protected Boolean ControlSurfaceInstalled() => File.Exists(Path.Combine(this.InstallFolder, ControlSurfaceMarker));

        protected void OnPluginStatusChanged(PluginStatus status, String message, String link)
        {
            this.Status = status;
            this.StatusMessage = message;
            this.StatusLink = link;
            Console.WriteLine($"Status: {status} {message} {link}".TrimEnd());
        }

        protected String SendCepScript(String script) => this.ControlSurfaceConnection.SendAndReceive(script);

        protected void ExecuteCommand(String command) => this.ControlSurfaceConnection.Send(Message("ExecuteCommand", command));

        /// <summary>
        /// Fetches and parses only while the flag is unset; later calls return the kept array.
        /// </summary>
        protected PluginActionParameter[] GetCachedParameters(String name, ref Boolean cached, ref PluginActionParameter[] parameters, Func<String> fetch, Func<String, PluginActionParameter[]> parse)
        {
            if (!cached)
            {
                parameters = parse(fetch());
                cached = true;
            }
            return parameters;
        }

        private static String Message(params Object[] parts) => String.Join(" ", parts.Where(part => part != null));

        private Boolean WriteMarker(String marker)
        {
            try
            {
                Directory.CreateDirectory(this.InstallFolder);
                File.WriteAllText(Path.Combine(this.InstallFolder, marker), "");
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        private Boolean RemoveMarker(String marker)
        {
            var path = Path.Combine(this.InstallFolder, marker);
            if (!File.Exists(path))
            {
                return false;
            }
            File.Delete(path);
            return true;
        }
    }
}

// Stands in for Zalbevan Desktop's plug-in API: the small types that a plug-in hands to the host.
namespace Zalbevan
{
    using System;

    public enum PluginStatus
    {
        Normal,
        Error,
    }

    public class PluginActionParameter
    {
        public PluginActionParameter(String name, String displayName, String groupName)
        {
            this.Name = name;
            this.DisplayName = displayName;
            this.GroupName = groupName;
        }

        public String Name { get; }

        public String DisplayName { get; }

        public String GroupName { get; }
    }

    /// <summary>
    /// No translation ships, so every text is given back as it is.
    /// </summary>
    public class LocalizationEngine
    {
        public String CurrentLanguage { get; private set; }

        public void SetCurrentLanguage(String language)
        {
            this.CurrentLanguage = language;
            Tracer.Trace($"Language: {language}");
        }

        public String GetString(String text) => text;
    }
}

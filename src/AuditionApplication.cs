/*
 * Supplies the base class with a display name and fixed process and bundle name lists through
 * overrides.
 */
namespace Zalbevan.AuditionPlugin
{
    using System;

    public class AuditionApplication : AdobeClientApplication
    {
        private readonly String[] processNames = { "Adobe Audition" };

        private readonly String[] bundleNames = { "com.adobe.Audition" };

        /// <summary>
        /// The display name is looked up from resource strings by a numeric id rather than written
        /// inline.
        /// </summary>
        public override String GetDisplayName() => global::ResourceStrings.GetString(36200);

        protected override String[] GetProcessNames() => this.processNames;

        protected override String[] GetBundleNames() => this.bundleNames;
    }
}

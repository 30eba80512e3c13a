/*
 * When Helpers.IsMacintosh is true, both admin steps report success; otherwise the panel step runs
 * first, and the control surface step runs only if the panel step succeeded.
 */
namespace Zalbevan.AuditionPlugin
{
    using System;

    public partial class AuditionPlugin
    {
        public override Boolean InstallAdmin() => Helpers.IsMacintosh() ? true : (base.InstallCepPanel() ? base.InstallControlSurfacePlugin() : false);

        public override Boolean UninstallAdmin() => Helpers.IsMacintosh() ? true : (base.UninstallCepPanel() ? base.UninstallControlSurfacePlugin() : false);
    }
}

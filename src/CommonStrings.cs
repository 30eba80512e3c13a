namespace Zalbevan.AuditionPlugin
{
    using System;

    public static class CommonStrings
    {
        public const String CameraControls = "Camera Controls";

        public const String SubgroupSeparator = "/";
    }
}

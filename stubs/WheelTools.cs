// Stands in for Zalbevan Desktop's plug-in API: the device side of a wheel tool. The host delivers an
// encoder event through ProcessEncoderEvent.
namespace Zalbevan.Devices.Zalbevan2Devices
{
    using System;
    using System.Collections.Generic;

    public class DeviceEncoderEvent
    {
        private readonly Boolean fnPressed;

        public DeviceEncoderEvent(Int32 clicks, Boolean fnPressed)
        {
            this.Clicks = clicks;
            this.fnPressed = fnPressed;
        }

        public Int32 Clicks { get; }

        public Boolean IsFnPressed() => this.fnPressed;
    }

    public abstract class WheelToolGeneric2x2Cross
    {
        protected WheelToolGeneric2x2Cross(String name) => this.Name = name;

        public String Name { get; }

        public ControlSurfacePlugin Plugin { get; set; }

        public virtual void SetDefaultParameters(Dictionary<String, String> parameters)
        {
        }

        public void ProcessEncoderEvent(DeviceEncoderEvent deviceEncoderEvent) => this.OnEncoderEvent(deviceEncoderEvent);

        protected virtual void OnEncoderEvent(DeviceEncoderEvent deviceEncoderEvent)
        {
        }
    }

    public static class ActionString
    {
        public static String ToString(String plugin, String family, String action) => $"{plugin}.{family}.{action}";
    }
}

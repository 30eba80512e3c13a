// Plays the host's part: joins the plug-in as Zalbevan Desktop would, then turns each line of standard
// input into what the host, the device or the editor would do.
using System;
using System.Collections.Generic;
using Zalbevan;
using Zalbevan.AuditionPlugin;
using Zalbevan.AuditionPlugin.WheelTools;
using Zalbevan.Devices.Zalbevan2Devices;

var application = new AuditionApplication { LatestInstalledVersion = new InstalledVersion("en_US") };
var plugin = new AuditionPlugin { ClientApplication = application };
if (args.Length > 0)
{
    plugin.InstallFolder = args[0];
}
plugin.Load();
var wheelTool = new WheelToolAuditionEditing { Plugin = plugin };
var defaults = new Dictionary<String, String>();
wheelTool.SetDefaultParameters(defaults);
foreach (var parameter in defaults)
{
    Console.WriteLine($"Wheel tool {parameter.Key}: {parameter.Value}");
}
Console.WriteLine($"Editor: {application.GetDisplayName()}");

String line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Trim().Split(' ', 2);
    var rest = words.Length > 1 ? words[1] : "";
    var parts = rest.Split(' ', 3);
    try
    {
        switch (words[0])
        {
            case "installed":
                application.LatestInstalledVersion = rest == "none" ? null : new InstalledVersion(rest);
                break;
            case "start":
                application.ProcessStarted(rest);
                break;
            case "stop":
                application.ProcessStopped(rest);
                break;
            case "connect":
                plugin.ControlSurfaceConnection.Connect();
                break;
            case "disconnect":
                plugin.ControlSurfaceConnection.Disconnect();
                break;
            case "reply":
                var reply = rest.Split(' ', 2);
                plugin.ControlSurfaceConnection.SetReply(reply[0], reply.Length > 1 ? reply[1].Replace("\\n", "\n") : "");
                break;
            case "event":
                plugin.ControlSurfaceConnection.Receive(rest);
                break;
            case "run" when rest.Length > 0:
                var command = rest.Split(' ', 2);
                plugin.RunCommand(command[0], command.Length > 1 ? command[1] : null);
                break;
            case "adjust" when parts.Length == 3:
                plugin.ApplyAdjustment(parts[0], parts[1] == "-" ? null : parts[1], Int32.Parse(parts[2]));
                break;
            case "list":
                var values = plugin.GetActionParameterValues(rest);
                Console.WriteLine(values is null ? $"No list for '{rest}'." : $"{values.Length} entries:");
                foreach (var value in values ?? Array.Empty<PluginActionParameter>())
                {
                    Console.WriteLine($"{value.Name} | {value.DisplayName} | {value.GroupName}");
                }
                break;
            case "wheel" when rest.Length > 0:
                wheelTool.ProcessEncoderEvent(new DeviceEncoderEvent(Int32.Parse(parts[0]), parts.Length > 1 && parts[1] == "fn"));
                break;
            case "install":
                Console.WriteLine(plugin.InstallAdmin());
                break;
            case "uninstall":
                Console.WriteLine(plugin.UninstallAdmin());
                break;
            default:
                Console.WriteLine("Commands: installed <language>|none, start <name>, stop <name>, connect, disconnect, reply <request-prefix> <answer>, event <message>, run <command> [parameter], adjust <adjustment> <parameter|-> <diff>, list <action>, wheel <clicks> [fn], install, uninstall");
                break;
        }
        Helpers.WaitForStartedTasks();
    }
    catch (Exception exception)
    {
        Console.WriteLine(exception.Message);
    }
}

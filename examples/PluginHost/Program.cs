// Host example for the OneNote2010 plug-in: does the host's part and no more. It creates OneNotePlugin,
// hands it a context with a settings folder, prints its name, description and menu, runs the chosen menu
// item, outputs the image given on the command line, prints the result and runs its open action.
// With "forms" it opens the WinForms screens of the earlier version instead, as their callers would.
//   PluginHost.exe IMAGE [MENU-ITEM [SETTINGS-FOLDER]]
//   PluginHost.exe forms IMAGE
using System;
using System.IO;
using System.Linq;
using System.Threading;
using OneNote2010;
using OneNote2010.FormObjects;
using OneNoteCommon.OneNoteAPI;
using TechSmith.ExtensibilityFramework;
using TechSmith.ExtensibilityFramework.Plugins;
using TechSmith.ExtensibilityFramework.Plugins.Output;

internal class HostContext : IAppContextProvider
{
    public HostContext(string settingsDirectory)
    {
        SettingsDirectory = settingsDirectory;
    }

    public string SettingsDirectory { get; }

    public IntPtr GetParentWindowHwnd()
    {
        return IntPtr.Zero;
    }
}

internal static class Program
{
    private static int Main(string[] args)
    {
        var settings = args.Length > 2 ? args[2] : Path.Combine(Path.GetTempPath(), "OneNote2010Host");
        var plugin = new OneNotePlugin { ContextProvider = new HostContext(settings) };
        Console.WriteLine(plugin.Name + ": " + plugin.Description);
        var output = (TechSmithOutput)plugin.GetModules("OneNote2010").Single();
        if (args[0] == "forms")
        {
            Console.WriteLine("Options: " + new DialogOptions(IntPtr.Zero).ShowOptionsDialog());
            foreach (var pageMode in new[] { true, false })
            {
                var selector = new SelectorForm(new API().Notebooks, Path.GetFullPath(args[1]), pageMode, false);
                Console.WriteLine((pageMode ? "Page: " : "Section: ") + selector.ShowDialog() + " " + selector.PageName);
            }
            return 0;
        }

        var menu = output.GetMenu();
        for (var i = 0; i < menu.Count; i++)
        {
            var button = menu[i] as ButtonOutputMenuItem;
            Console.WriteLine(i + ": " + (button == null ? "-----" : button.Text));
        }
        if (args.Length > 1)
        {
            var chosen = (ButtonOutputMenuItem)menu[int.Parse(args[1])];
            Console.WriteLine("Menu: " + chosen.Text);
            chosen.Action();
        }

        var file = new FileMetadata(Path.GetFullPath(args[0]));
        var result = output.RunOutput(new[] { file }, null, CancellationToken.None).Single();
        Console.WriteLine(result.Result + ": " + result.Message);
        if (result.OpenOutputDestinationAction != null)
        {
            result.OpenOutputDestinationAction();
            Console.WriteLine("Opened the page.");
        }
        return result.Result == OutputResult.Success ? 0 : 1;
    }
}

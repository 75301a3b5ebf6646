// Host example for the older COM accessory: does the host's part and no more. It creates
// COneNote2010Output, hands it a host object whose capture is the image file given on the command line,
// and the package and preferences folders, prints the menu XML, then runs the chosen menu item or Output().
// The stand-in programs that the accessory starts by name are put first on PATH for the run.
//   AccessoryHost.exe IMAGE [MENU-ID|output [PREFERENCES-FOLDER]]
using System;
using System.IO;
using System.Runtime.InteropServices;
using OneNote2010Output;
using SNAGITLib;

internal class Host : ISnagIt
{
    private readonly string _capture;

    public Host(string capture)
    {
        _capture = capture;
    }

    public int TopLevelHWnd
    {
        get { return 0; }
    }

    public void SaveCaptureToFile(string fileName)
    {
        File.Copy(_capture, fileName, true);
    }
}

internal static class Program
{
    [DllImport("libc")]
    private static extern int link(string existing, string created);

    private static void Main(string[] args)
    {
        var here = AppDomain.CurrentDomain.BaseDirectory;
        Environment.SetEnvironmentVariable("PATH", Path.Combine(here, "programs") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        var package = Path.Combine(here, "Package");
        // The accessory loads its tree icons from PACKAGE + "\NAME.ico"; on Linux that is a file named
        // "Package\NAME.ico" beside the folder, and Image.FromFile maps no backslashes.
        foreach (var icon in Directory.GetFiles(package))
        {
            link(icon, package + "\\" + Path.GetFileName(icon));
        }

        var accessory = new COneNote2010Output();
        accessory.InitializeComponent(new Host(Path.GetFullPath(args[0])), null, default(componentInitializeType));
        accessory.SetComponentCategoryPreferences(new SnagItOutputPreferences
        {
            PackageDir = package,
            PreferencesDir = args.Length > 2 ? args[2] : Path.Combine(Path.GetTempPath(), "OneNote2010Accessory")
        });
        Console.WriteLine(accessory.GetOutputMenuData());
        var chosen = args.Length > 1 ? args[1] : "output";
        if (chosen == "output")
        {
            accessory.Output();
        }
        else
        {
            accessory.SelectOutputMenuItem(chosen);
        }
        accessory.TerminateComponent(default(componentTerminateType));
        Console.WriteLine("Done: " + chosen);
    }
}

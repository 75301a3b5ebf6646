// Stand-in for the older capture host's COM type library, which is the maker's and can't be had here:
// the interfaces and types the accessory (src/OneNote2010Output) uses. The host's side is played by the
// accessory's host example and by the tests.
namespace SNAGITLib
{
    /// <summary>
    /// The host object handed to InitializeComponent.
    /// </summary>
    public interface ISnagIt
    {
        int TopLevelHWnd { get; }

        /// <summary>
        /// Writes the current capture to the given image file.
        /// </summary>
        void SaveCaptureToFile(string fileName);
    }

    public interface IComponent
    {
    }

    public enum componentInitializeType
    {
    }

    public enum componentTerminateType
    {
    }

    public interface IComponentInitialize
    {
        void InitializeComponent(object obj, IComponent component, componentInitializeType type);
    }

    public interface IComponentTerminate
    {
        void TerminateComponent(componentTerminateType termType);
    }

    public interface IOutput
    {
        void Output();
    }

    public interface IOutputMenu
    {
        string GetOutputMenuData();
        void SelectOutputMenuItem(string id);
    }

    public interface IPackageOptionsUI
    {
        void ShowPackageOptionsUI();
    }

    public class SnagItOutputPreferences
    {
        public string PackageDir { get; set; }
        public string PreferencesDir { get; set; }
    }

    public interface IComponentWantsCategoryPreferences
    {
        void SetComponentCategoryPreferences(SnagItOutputPreferences prefs);
    }

    public interface IPackageSetup
    {
        void Install();
        void Uninstall();
    }
}

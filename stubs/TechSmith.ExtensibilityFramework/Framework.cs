// Stand-in for the host's plug-in framework, which is the maker's and can't be had here: only the members
// that OneNotePlugin and COneNote2010Output use, plus the public entry points a host needs to create the
// modules (GetModules) and run an output (RunOutput), since CreateModules and Output are protected.
using System;
using System.Collections.Generic;
using System.Threading;
using TechSmith.ExtensibilityFramework.Plugins;

namespace TechSmith.ExtensibilityFramework
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginMetadataAttribute : Attribute
    {
        public PluginMetadataAttribute(string id, string version)
        {
            Id = id;
            Version = version;
        }

        public string Id { get; }
        public string Version { get; }
    }

    public interface IFeatureModule
    {
    }

    /// <summary>
    /// What the host hands a plug-in: where its settings live and the window that owns its dialogs.
    /// </summary>
    public interface IAppContextProvider
    {
        string SettingsDirectory { get; }
        IntPtr GetParentWindowHwnd();
    }
}

namespace TechSmith.ExtensibilityFramework.Plugins
{
    public abstract class TechSmithPlugin
    {
        public abstract string Name { get; }
        public abstract string Description { get; }

        /// <summary>
        /// Set by the host before it asks for the modules.
        /// </summary>
        public IAppContextProvider ContextProvider { get; set; }

        protected abstract IEnumerable<IFeatureModule> CreateModules(string moduleId);

        public IEnumerable<IFeatureModule> GetModules(string moduleId)
        {
            return CreateModules(moduleId);
        }
    }

    public class FileMetadata
    {
        public FileMetadata(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; }
    }
}

namespace TechSmith.ExtensibilityFramework.Plugins.Output
{
    public enum OutputThreadingMode { MultiFile }

    public enum FileFormat { Png, Jpg, Gif, Bmp, Tif }

    public enum MenuItemOutputTiming { WhenMenuOpens, Always }

    public enum OutputResult { Success, Failed, Cancelled }

    public interface IOutputListener
    {
    }

    public interface IOutputMenuItem
    {
    }

    public class ButtonOutputMenuItem : IOutputMenuItem
    {
        public ButtonOutputMenuItem(string text, Action action, MenuItemOutputTiming timing)
        {
            Text = text;
            Action = action;
            Timing = timing;
        }

        public string Text { get; }
        public Action Action { get; }
        public MenuItemOutputTiming Timing { get; }
    }

    public class SeparatorOutputMenuItem : IOutputMenuItem
    {
    }

    public class OutputResultInfo
    {
        public OutputResult Result { get; set; }
        public string Message { get; set; }
        public Action OpenOutputDestinationAction { get; set; }
    }

    public abstract class TechSmithOutput : IFeatureModule
    {
        protected TechSmithOutput(TechSmithPlugin plugin, IAppContextProvider appContextProvider, string moduleId)
        {
            PluginContext = appContextProvider;
        }

        protected IAppContextProvider PluginContext { get; }

        protected string SettingsDirectory
        {
            get { return PluginContext.SettingsDirectory; }
        }

        public abstract bool CanCancel { get; }
        public abstract bool CanReportProgress { get; }
        public abstract bool CanShowOptions { get; }
        public abstract bool CanOutputMultiple { get; }
        public abstract bool HasMenu { get; }
        public abstract OutputThreadingMode ThreadingMode { get; }
        public abstract IEnumerable<FileFormat> SupportedFileFormats { get; }

        public abstract void ShowOptions();

        public abstract List<IOutputMenuItem> GetMenu();

        protected abstract IEnumerable<OutputResultInfo> Output(IEnumerable<FileMetadata> files, IOutputListener listener, CancellationToken cancelToken);

        public IEnumerable<OutputResultInfo> RunOutput(IEnumerable<FileMetadata> files, IOutputListener listener, CancellationToken cancelToken)
        {
            return Output(files, listener, cancelToken);
        }
    }
}

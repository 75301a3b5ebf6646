/*
 * Looks up localized strings in the executing assembly's Properties.Resources for the current UI
 * culture, both from code and from XAML through ResourceExtension.
 */
using System.Reflection;
using System.Resources;
using System.Windows.Markup;
using System.Threading;


namespace OneNoteCommon.Dialogs
{
    internal static class ResourceWrapper
    {
        private static readonly ResourceManager _manager;

        static ResourceWrapper()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            _manager = new ResourceManager(assembly.GetName().Name + ".Properties.Resources", assembly);
        }

        public static string GetResource(string name)
        {
            // The culture is read on every call. A name with no resource gives null.
            return _manager.GetString(name, Thread.CurrentThread.CurrentUICulture);
        }
    }

    [MarkupExtensionReturnType(typeof(object))]
    public class ResourceExtension : MarkupExtension
    {
        public ResourceExtension(string resourceName)
        {
            ResourceName = resourceName;
        }

        [ConstructorArgument("resourceName")]
        public string ResourceName { get; set; }

        public override object ProvideValue(System.IServiceProvider serviceProvider)
        {
            // The string is resolved when the XAML is loaded, so later culture changes do not
            // update it.
            return ResourceWrapper.GetResource(ResourceName);
        }
    }
}

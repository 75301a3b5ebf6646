using System;
using System.Linq;
using System.Threading;
using TechSmith.ExtensibilityFramework;
using TechSmith.ExtensibilityFramework.Plugins;
using TechSmith.ExtensibilityFramework.Plugins.Output;

namespace OneNote2010.Tests
{
    /// <summary>
    /// The plug-in made the way the host makes it, with the store's settings folder.
    /// </summary>
    public partial class Store : IAppContextProvider
    {
        public IntPtr GetParentWindowHwnd()
        {
            return IntPtr.Zero;
        }

        public OneNotePlugin Plugin()
        {
            return new OneNotePlugin { ContextProvider = this };
        }

        public TechSmithOutput Output()
        {
            return (TechSmithOutput)Plugin().GetModules("test").Single();
        }

        /// <summary>
        /// Picks a menu item by its position, then outputs the image.
        /// </summary>
        public OutputResultInfo Run(int menuItem)
        {
            var output = Output();
            ((ButtonOutputMenuItem)output.GetMenu()[menuItem]).Action();
            return output.RunOutput(new[] { new FileMetadata(Image) }, null, CancellationToken.None).Single();
        }
    }
}

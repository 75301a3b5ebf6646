/*
 * Declares the plugin to the TechSmith host, takes its name and description from localized
 * resources, and creates the OneNote output module for each module id the host asks for.
 */
using System.Collections.Generic;
using TechSmith.ExtensibilityFramework;
using TechSmith.ExtensibilityFramework.Plugins;

namespace OneNote2010
{
    [PluginMetadata("{8E447258-ECBA-449D-931B-B38C6E9805B7}", "4.6")]
    public sealed class OneNotePlugin : TechSmithPlugin
    {
        public override string Name
        {
            get
            {
                return Properties.Resources.OutputName;
            }
        }

        public override string Description
        {
            get
            {
                return Properties.Resources.OutputDescription;
            }
        }

        /// <summary>
        /// The array holds exactly one module, which receives this plugin and its context provider.
        /// </summary>
        protected override IEnumerable<IFeatureModule> CreateModules(string moduleId)
        {
            return new[] { new COneNote2010Output(this, ContextProvider, moduleId) };
        }
    }
}

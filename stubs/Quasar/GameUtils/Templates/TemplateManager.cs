// Stand-in for the framework's template manager: the game templates by name.
using System.Collections.Generic;
using Quasar.GameUtils.Template;

namespace Quasar.GameUtils.Templates
{
    /// <summary>
    /// Registry of the game templates, found by the template name a layout carries.
    /// </summary>
    public class TemplateManager
    {
        #region Fields
        private static TemplateManager templates = new TemplateManager();
        private Dictionary<string, GameTemplate> byName = new Dictionary<string, GameTemplate>();
        #endregion

        #region Properties
        /// <summary>
        /// The registry.
        /// </summary>
        public static TemplateManager Templates
        {
            get { return templates; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Registers a template under a name, replacing one registered before.
        /// </summary>
        public void AddTemplate(string name, GameTemplate template)
        {
            byName[name ?? string.Empty] = template;
        }

        /// <summary>
        /// Template registered under a name, or null.
        /// </summary>
        public GameTemplate GetTemplate(string name)
        {
            GameTemplate template;
            byName.TryGetValue(name ?? string.Empty, out template);
            return template;
        }
        #endregion
    }
}

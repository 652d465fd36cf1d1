// Stand-in for the framework's template manager: the game templates by name.
using System.Collections.Generic;
using Quasar.GameUtils.Template;

namespace Quasar.GameUtils.Templates
{
    /// <summary>Templates are found by the template name a layout carries.</summary>
    public class TemplateManager
    {
        #region Fields
        private static TemplateManager templates = new TemplateManager();
        private Dictionary<string, GameTemplate> byName = new Dictionary<string, GameTemplate>();
        #endregion

        #region Properties
        public static TemplateManager Templates
        {
            get { return templates; }
        }
        #endregion

        #region Methods
        /// <summary>Replaces any template registered before under the name.</summary>
        public void AddTemplate(string name, GameTemplate template)
        {
            byName[name ?? string.Empty] = template;
        }

        /// <summary>Null when no template is registered under the name.</summary>
        public GameTemplate GetTemplate(string name)
        {
            GameTemplate template;
            byName.TryGetValue(name ?? string.Empty, out template);
            return template;
        }
        #endregion
    }
}

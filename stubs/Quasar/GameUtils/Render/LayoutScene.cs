// Stand-in for the framework's layout scene: the scene of a GUI layout, built through the layout's template (nothing drawn).
using System.Collections.Generic;
using Quasar.GameUtils.Template;
using Quasar.GameUtils.Templates;
using Quasar.Global;
using Quasar.GUI;
using Quasar.GUI.Elements;

namespace Quasar.GameUtils.Render
{
    /// <summary>
    /// The template registered under the layout's template name (a plain <see cref="GameTemplate"/> when none is)
    /// builds the layout's element, a node per group with an element per group control, and an element per other
    /// control; controls added to the layout later get theirs on the next update. The shown dialog gets the template's
    /// dialog node while it is up. The layout's input is not read here: its section calls Layout.Update.
    /// </summary>
    public class LayoutScene : Scene
    {
        #region Fields
        private Layout layout;
        private GameTemplate template;
        private LayoutElement element;
        private HashSet<Control> built = new HashSet<Control>();
        private Dialog shownDialog;
        private DialogNode dialogNode;
        #endregion

        #region Constructors
        public LayoutScene(Layout layout)
        {
            this.layout = layout;
            template = TemplateManager.Templates.GetTemplate(layout.Template) ?? new GameTemplate();
            element = template.CreateLayout(layout);
            foreach (Control control in layout.Controls)
            {
                built.Add(control);
            }
            Add(element);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds elements for new controls, follows the shown dialog, then updates the elements.
        /// </summary>
        public override void Update()
        {
            foreach (Control control in layout.Controls)
            {
                if (built.Add(control))
                {
                    element.addChild(template.CreateNode(control));
                }
            }

            if (layout.ActiveDialog != shownDialog)
            {
                if (dialogNode != null)
                {
                    element.removeChild(dialogNode);
                    dialogNode.Dispose();
                    dialogNode = null;
                }
                shownDialog = layout.ActiveDialog;
                if (shownDialog != null)
                {
                    dialogNode = template.CreateDialog(layout);
                    element.addChild(dialogNode);
                }
            }

            base.Update();
        }
        #endregion
    }
}

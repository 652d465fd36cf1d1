// Stand-in for the framework's game template: look settings and the hooks that build a layout's scene elements.
using Microsoft.Xna.Framework;
using Quasar.Audios;
using Quasar.Global;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.GUI.Elements;
using Quasar.Meshes.Text;

namespace Quasar.GameUtils.Template
{
    /// <summary>
    /// Games derive from it and register their template in
    /// <see cref="Quasar.GameUtils.Templates.TemplateManager"/>. Nothing is drawn.
    /// </summary>
    public class GameTemplate
    {
        #region Fields
        /// <summary>Sound effect played when a button is pressed.</summary>
        public static string interactAudioName = "MenuInteract";

        /// <summary>Sound effect played when a selector changes.</summary>
        public static string selectorAudioName = "MenuSelector";

        protected static PooledAudio interactionAudio;

        public static PooledAudio selectorAudio;

        public static PooledAudio cancelAudio;

        /// <summary>Played when the focus moves.</summary>
        public static PooledAudio moveAudio;

        /// <summary>Colour of layout titles.</summary>
        public static Vector3 TitleColor = Vector3.One;

        /// <summary>Colour of dialog and panel titles.</summary>
        public static Vector3 DialogTitleColor = Vector3.One;

        /// <summary>Border sizes (left, right, top, bottom) of HUD rectangles.</summary>
        public static float[] HUDRectangleMargins = new float[] { 16, 16, 16, 16 };

        private static BitmapFont standardFont;
        private static BitmapFont titleFont;
        #endregion

        #region Properties
        public static PooledAudio InteractionAudio
        {
            get { return interactionAudio; }
        }

        public static PooledAudio SelectorAudio
        {
            get { return selectorAudio; }
        }

        /// <summary>Font of panel and menu text ("Standard"), looked up on first use.</summary>
        public static BitmapFont StandardFont
        {
            get
            {
                if (standardFont == null)
                {
                    standardFont = BitmapFontManager.Fonts["Standard"];
                }
                return standardFont;
            }
        }

        /// <summary>Font of layout titles ("Title"), looked up on first use.</summary>
        public static BitmapFont TitleFont
        {
            get
            {
                if (titleFont == null)
                {
                    titleFont = BitmapFontManager.Fonts["Title"];
                }
                return titleFont;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates the layout's element, lets <see cref="CreateElement"/> fill it, then adds a node per
        /// group (with an element per group control) and an element per other control. Hooks returning
        /// null add nothing.
        /// </summary>
        public virtual LayoutElement CreateLayout(Layout layout)
        {
            LayoutElement element = new LayoutElement();
            CreateElement(layout, element);
            foreach (Control control in layout.Controls)
            {
                element.addChild(CreateNode(control));
            }
            return element;
        }

        /// <summary>
        /// A group node holding its controls' elements, or the element of a plain control. Null when
        /// the template makes none.
        /// </summary>
        public virtual Element CreateNode(Control control)
        {
            Group group = control as Group;
            if (group == null)
            {
                return CreateControl(control);
            }

            GroupNode node = CreateGroup(group);
            if (node != null)
            {
                foreach (GroupControl groupControl in group.Controls)
                {
                    GroupControlElement element = CreateGroupControl(groupControl, group);
                    if (element != null)
                    {
                        node.addChild(element.Element);
                    }
                }
            }
            return node;
        }

        public virtual DialogNode CreateDialog(Layout layout)
        {
            return new DialogNode(layout.ActiveDialog);
        }

        public virtual GroupNode CreateGroup(Group group)
        {
            return new GroupNode();
        }

        /// <summary>Null for types this template does not show.</summary>
        public virtual GroupControlElement CreateGroupControl(GroupControl control, Group group)
        {
            return null;
        }

        /// <summary>Control placed directly in a layout; null for types this template does not show.</summary>
        public virtual Element CreateControl(Control control)
        {
            return null;
        }

        /// <summary>Adds the layout's own parts (such as its title) to its element; adds nothing here.</summary>
        protected virtual void CreateElement(Layout layout, LayoutElement element)
        {
        }
        #endregion
    }
}

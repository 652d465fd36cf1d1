// Stand-in for the framework's menu section: a section showing a GUI layout driven by menu input.
using Quasar.GameUtils.Render;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.GUI.Controls.GroupControls;
using Quasar.Render;

namespace Quasar.GameUtils.Sections
{
    /// <summary>
    /// A section showing one layout. <see cref="MainLoop"/> updates the layout (menu input,
    /// dialogs, controls); the layout's scene is added by <see cref="initScenes"/>.
    /// </summary>
    public class GUISection : GameSection
    {
        #region Fields

        private readonly Layout layout;
        private LayoutScene layoutScene;

        #endregion

        #region Properties

        public Layout Layout
        {
            get { return layout; }
        }

        #endregion

        #region Constructors

        /// <summary>Shows the layout file "Layouts/&lt;layoutName&gt;".</summary>
        public GUISection(int id, string layoutName)
            : this(id, Layout.Load(layoutName))
        {
        }

        public GUISection(int id, Layout layout)
            : base(id)
        {
            this.layout = layout;
        }

        #endregion

        #region Methods

        protected override void initScenes()
        {
            layoutScene = new LayoutScene(layout);
            AddScene(layoutScene);
        }

        /// <summary>Shows the layout's scene through the main pass.</summary>
        protected override void initRenderProcesses()
        {
            mainRenderPass = new RenderPass2D(false);
            if (layoutScene != null)
            {
                mainRenderPass.addSource(layoutScene);
            }
        }

        /// <summary>
        /// Raises <paramref name="handler"/> when the button at the control path is pressed.
        /// Does nothing when the path is not a button.
        /// </summary>
        protected void RegisterButtonEvent(string path, ButtonHandler handler)
        {
            Button button = layout.GetControl(path) as Button;
            if (button != null)
            {
                button.OnInteraction += handler;
            }
        }

        protected void UnRegisterButtonEvent(string path, ButtonHandler handler)
        {
            Button button = layout.GetControl(path) as Button;
            if (button != null)
            {
                button.OnInteraction -= handler;
            }
        }

        /// <summary>
        /// Raises <paramref name="handler"/> when back is pressed in the group at the control path.
        /// Does nothing when the path is not a group.
        /// </summary>
        protected void RegisterGroupCancelEvent(string path, GroupCancelHandler handler)
        {
            Group group = layout.GetControl(path) as Group;
            if (group != null)
            {
                group.OnCancel += handler;
            }
        }

        public override void MainLoop()
        {
            layout.Update();
        }

        /// <summary>Disposes the layout's scene too.</summary>
        public override void Dispose()
        {
            if (layoutScene != null)
            {
                layoutScene.Dispose();
                layoutScene = null;
            }
            base.Dispose();
        }

        #endregion
    }
}

// Stand-in for the GUI layout: groups and controls loaded from XML or built in code, driven by menu input, with dialogs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Quasar.ContentPipeline;
using Quasar.Global;
using Quasar.GUI.Controls;
using Quasar.GUI.Controls.GroupControls;
using Quasar.Language;
using MenuInput = Quasar.Input.Controls;

namespace Quasar.GUI
{
    /// <summary>Returns true when it handled the cancel.</summary>
    public delegate bool LayoutCancelHandler(Layout layout, PlayerIndex whoPressed);

    /// <summary>
    /// A screen of groups and controls. <see cref="Update"/> reads the menu input once per frame:
    /// while a dialog is shown only the dialog answers (accept: Yes/OK, back: No/OK); otherwise the
    /// focused group's navigation direction moves the focus, the other direction changes a focused
    /// selector, accept raises the focused button's OnInteraction and back raises the group's
    /// OnCancel, then the layout's if no group handler returned true. Nothing is drawn.
    /// </summary>
    public class Layout
    {
        #region Fields
        private string title;
        private string template;
        private List<Control> controls = new List<Control>();
        private Dialog activeDialog;
        private Queue<Dialog> pendingDialogs = new Queue<Dialog>();
        #endregion

        #region Properties
        /// <summary>Raised when back is pressed and no group handled it.</summary>
        public event LayoutCancelHandler OnCancel;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public string Template
        {
            get { return template; }
        }

        /// <summary>In the order they were added.</summary>
        public IReadOnlyList<Control> Controls
        {
            get { return controls; }
        }

        /// <summary>Null when no dialog is shown.</summary>
        public Dialog ActiveDialog
        {
            get { return activeDialog; }
        }

        public bool IsDialogShown
        {
            get { return activeDialog != null; }
        }

        /// <summary>Receives the navigation: the first group with a focused control, or null.</summary>
        public Group FocusedGroup
        {
            get
            {
                foreach (Control control in controls)
                {
                    Group group = control as Group;
                    if (group != null && group.FocusedControl != null)
                    {
                        return group;
                    }
                }
                return null;
            }
        }

        public GroupControl FocusedControl
        {
            get
            {
                Group group = FocusedGroup;
                return group == null ? null : group.FocusedControl;
            }
        }
        #endregion

        #region Constructors
        public Layout(string title, string template)
        {
            this.title = title;
            this.template = template;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Loads the layout "Layouts/&lt;name&gt;.xml" from the content folder. Format:
        /// <c>&lt;Layout Title="KEY" Template="Game"&gt;&lt;Group Id="G"&gt;&lt;Button Id="B" Text="KEY"/&gt;
        /// &lt;Selector Id="S" Text="KEY" Loop="false"/&gt;&lt;AnyType Id="C"/&gt;&lt;/Group&gt;&lt;/Layout&gt;</c>.
        /// Title and Text are language keys. Element names other than Button and Selector are made
        /// by the creator registered for them in <see cref="GroupControlCreatorManager"/>.
        /// </summary>
        public static Layout Load(string name)
        {
            XmlSource source = Engine.ContentManager.Load<XmlSource>("Layouts/" + name);
            XElement root = XDocument.Parse(source.XmlCode).Root;

            Layout layout = new Layout(Translate((string)root.Attribute("Title")), (string)root.Attribute("Template") ?? string.Empty);
            foreach (XElement groupElement in root.Elements())
            {
                if (groupElement.Name.LocalName != "Group")
                {
                    throw new InvalidDataException("Layout " + name + ": unexpected element " + groupElement.Name.LocalName);
                }
                Group group = new Group(layout, (string)groupElement.Attribute("Id"));
                foreach (XElement controlElement in groupElement.Elements())
                {
                    group.Add(CreateGroupControl(controlElement, layout));
                }
                layout.AddControl(group);
            }
            return layout;
        }

        public void AddControl(Control control)
        {
            control.Layout = this;
            controls.Add(control);
        }

        /// <summary>
        /// Control at a path: "Id" for a control of the layout, "Group/Id" for a control of a group.
        /// Null when there is none.
        /// </summary>
        public Control GetControl(string path)
        {
            string[] parts = path.Split('/');
            Control control = controls.Find(c => c.Id == parts[0]);
            for (int i = 1; i < parts.Length && control != null; i++)
            {
                Group group = control as Group;
                control = group == null ? null : group.GetControl(parts[i]);
            }
            return control;
        }

        /// <summary>
        /// Removes the control at a path; its OnRemoved is raised. Does nothing when there is none.
        /// </summary>
        public void Remove(string path)
        {
            Control control = GetControl(path);
            if (control == null)
            {
                return;
            }
            Group group = control.Parent as Group;
            if (group != null)
            {
                group.Remove((GroupControl)control);
            }
            else if (controls.Remove(control))
            {
                control.RaiseRemoved();
            }
        }

        public void ShowMessage(string title, string text)
        {
            ShowDialog(title, text, DialogOptions.OK, 0, null);
        }

        public void ShowDialog(string title, string text, DialogOptions options, DialogHandler handler)
        {
            ShowDialog(title, text, options, 0, handler);
        }

        /// <summary>
        /// Shows a dialog that ignores answers for inputDelay milliseconds. A dialog asked for while
        /// another is shown waits for it to be answered.
        /// </summary>
        public void ShowDialog(string title, string text, DialogOptions options, int inputDelay, DialogHandler handler)
        {
            Dialog dialog = new Dialog(title, options, inputDelay, handler);
            if (activeDialog == null)
            {
                Activate(dialog);
            }
            else
            {
                pendingDialogs.Enqueue(dialog);
            }
        }

        /// <summary>
        /// Handles this frame's menu input (see the class summary), then updates the controls.
        /// </summary>
        public void Update()
        {
            if (activeDialog != null)
            {
                UpdateDialog();
                return;
            }

            Group group = FocusedGroup;
            PlayerIndex who = PlayerIndex.One;
            if (group != null)
            {
                int focusStep = 0;
                int optionStep = 0;
                bool vertical = group.NavigateMode == GroupNavigateMode.Vertical;
                if (MenuInput.MenuUp(ref who))
                {
                    if (vertical) focusStep = -1; else optionStep = -1;
                }
                else if (MenuInput.MenuDown(ref who))
                {
                    if (vertical) focusStep = 1; else optionStep = 1;
                }
                else if (MenuInput.MenuLeft(ref who))
                {
                    if (vertical) optionStep = -1; else focusStep = -1;
                }
                else if (MenuInput.MenuRight(ref who))
                {
                    if (vertical) optionStep = 1; else focusStep = 1;
                }

                if (focusStep != 0)
                {
                    group.MoveFocus(focusStep);
                }
                else if (optionStep != 0)
                {
                    Selector selector = group.FocusedControl as Selector;
                    if (selector != null)
                    {
                        if (optionStep > 0) selector.SelectNext(); else selector.SelectPrevious();
                    }
                }
                else if (MenuInput.ButtonA(ref who))
                {
                    Button button = group.FocusedControl as Button;
                    if (button != null)
                    {
                        button.Interact(who);
                    }
                }
                else if (MenuInput.ButtonB(ref who))
                {
                    Cancel(group, who);
                }
            }
            else if (MenuInput.ButtonB(ref who))
            {
                Cancel(null, who);
            }

            if (activeDialog == null)
            {
                foreach (Control control in controls.ToArray())
                {
                    control.Update();
                }
            }
        }

        private void Cancel(Group group, PlayerIndex who)
        {
            if (group != null && group.Cancel(who))
            {
                return;
            }
            if (OnCancel != null)
            {
                foreach (LayoutCancelHandler handler in OnCancel.GetInvocationList())
                {
                    handler(this, who);
                }
            }
        }

        private void UpdateDialog()
        {
            Dialog dialog = activeDialog;
            if (Timer.DefaultTimer.TotalTime - dialog.ShownTime < dialog.InputDelay)
            {
                return;
            }

            PlayerIndex who = PlayerIndex.One;
            DialogResult result;
            if (MenuInput.ButtonA(ref who))
            {
                result = dialog.Options == DialogOptions.YesNo ? DialogResult.Yes : DialogResult.OK;
            }
            else if (MenuInput.ButtonB(ref who))
            {
                result = dialog.Options == DialogOptions.YesNo ? DialogResult.No : DialogResult.OK;
            }
            else
            {
                return;
            }

            activeDialog = null;
            if (pendingDialogs.Count > 0)
            {
                Activate(pendingDialogs.Dequeue());
            }
            dialog.Answer(result, who);
        }

        private void Activate(Dialog dialog)
        {
            dialog.ShownTime = Timer.DefaultTimer.TotalTime;
            activeDialog = dialog;
        }

        private static GroupControl CreateGroupControl(XElement xe, Layout layout)
        {
            string type = xe.Name.LocalName;
            GroupControl control;
            if (type == "Button")
            {
                control = new Button(layout);
            }
            else if (type == "Selector")
            {
                control = new Selector(layout);
            }
            else
            {
                IGroupControlCreator creator = GroupControlCreatorManager.Instance.GetFactory(type);
                if (creator == null)
                {
                    throw new InvalidDataException("Layout control type without creator: " + type);
                }
                GroupControl created = creator.ParseXml(xe, layout);
                created.Text = Translate(created.Text);
                return created;
            }
            control.parseXml(xe);
            control.Text = Translate(control.Text);
            return control;
        }

        private static string Translate(string key)
        {
            return string.IsNullOrEmpty(key) ? string.Empty : LanguageExtender.Translate(key);
        }
        #endregion
    }
}

/*
 * Shows a selector as a settings button labelled "Text: < value >", with each arrow shown only
 * where the selector can move that way. It plays the selector sound on value changes and on
 * presses. The OnChange subscription made in the constructor is removed in Dispose, and the
 * selector reference is then cleared.
 */
using Quasar.GUI.Elements;
using Quasar.GUI.Controls.GroupControls;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using Quasar;
using Quasar.Global;
using Quasar.Meshes.Text;
using Quasar.GameUtils.Template;

namespace InfinityDanger.Template
{
    public class SettingsSelectorItem : SettingsButtonItem, GroupControlElement
    {
        Selector selector;

        public SettingsSelectorItem(Selector selector)
            : base(selector)
        {            
            selector.OnChange += new Quasar.GUI.Controls.GroupControls.SelectorHandler(OnChange);

            this.selector = selector;
        }

        void OnChange(Selector selectorChanged, int selection, string value)
        {
            GameTemplate.SelectorAudio.Start();
        }

        protected override void OnInteraction(Button buttonPressed, PlayerIndex whoPressed)
        {
            GameTemplate.SelectorAudio.Start();
        }

        protected override void DoUpdate()
        {
            // Construct string
            base.DoUpdate();
            // Rebuilt after the base update on every frame. With no next option, a single space
            // replaces " >".
            text.Text = selector.Text + ": " + (selector.CanSelectPrevious ? "< " : " ") + selector.CurrentOptionValue + (selector.CanSelectNext ? " >" : " ");
        }

        public override void Dispose()
        {
            if (selector != null)
            {
                // A fresh delegate removes the one added in the constructor, because delegate
                // equality compares the target and the method.
                selector.OnChange -= new SelectorHandler(OnChange);
            }

            selector = null;
            base.Dispose();
        }
    }
}

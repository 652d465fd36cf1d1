/*
 * Renders a GUI Button as a scaled label over a textured background, animated by focus state. The
 * constructor builds the text child and background mesh, then subscribes to the button's
 * interaction and removal events. DoUpdate pulses scale and colour while focused and eases back
 * otherwise. Dispose unsubscribes from the button. The item also serves as a group-control element
 * with a fixed height.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar;
using Quasar.GameUtils.Template;
using Quasar.Global;
using Quasar.GUI;
using Quasar.GUI.Controls.GroupControls;
using Quasar.GUI.Elements;
using Quasar.Language;
using Quasar.Meshes;
using Quasar.Meshes.Text;
using Quasar.Textures;
using System;

namespace InfinityDanger.Template
{
    public class SettingsButtonItem : RenderItem, GroupControlElement
    {
        private Button button;
        protected TextMesh text;
        protected Sized2DRectangleMesh bRectangle;
        private RenderItem textItem;

        public SettingsButtonItem(Button button)
        {
            // El texto
            text = new TextMesh(ExtendedGameTemplate.MenuFont, new TextDrawProperties(
                1f, new Vector2(0f, 0f), HorizontalAlignment.Center), 30);
            text.Offset = new Vector2(0f, 5f);
            text.Text = button.Text;
            text.Scale = 0.7f;

            textItem = new RenderItem(text);
            addChild(textItem);

            bRectangle = new Sized2DRectangleMesh(new Vector2(340, 85), TextureManager.Textures["GUI/ButtonBG"]);
            bRectangle.Offset = new Vector2(0f, 0f);
            addMesh(bRectangle);

            this.button = button;
            // These handlers keep the button referencing this item until Dispose removes them.
            button.OnInteraction += OnInteraction;
            button.OnRemoved += OnRemoved;
        }

        private void OnRemoved(Control c)
        {
            // Removing the button detaches this item from its parent, if it has one.
            if (Parent != null) Parent.removeChild(this);
        }

        /// <summary>
        /// Virtual so derived items can add behaviour; the base only plays the interaction sound.
        /// </summary>
        protected virtual void OnInteraction(Button buttonPressed, PlayerIndex whoPressed)
        {
            GameTemplate.InteractionAudio.Start();
        }

        protected override void DoUpdate()
        {
            if (button.Focused)
            {
                // While focused, scale oscillates between 1.275 and 1.325 with a period of about
                // 2.09 s (2π/3). The colour swings between orange (255,200,50) and white by |sin|,
                // repeating about every 1.05 s.
                Transform.Scale = new Vector3(1.3f + 0.025f * (float) Math.Sin(3 * Timer.DefaultTimer.TotalTimeSeconds));
                text.FirstMaterial.Diffuse = Vector3.Lerp(
                    GameMath.RGBToVector(255, 200, 50),
                    Vector3.One, (float) Math.Abs(Math.Sin(3 * Timer.DefaultTimer.TotalTimeSeconds)));
            }
            else
            {
                // Unfocused, the scale closes 15% of the gap to 1 each update, and the text turns
                // cyan.
                Transform.Scale = Vector3.Lerp(Transform.Scale, Vector3.One, 0.15f);
                text.FirstMaterial.Diffuse = GameMath.RGBToVector(0, 255, 255);
            }
            // The background always takes the text's tint.
            bRectangle.FirstMaterial.Diffuse = text.FirstMaterial.Diffuse;

            base.DoUpdate();
        }


        public Element Element
        {
            get { return this; }
        }

        public float Height
        {
            // Fixed layout height of 70, independent of the 85-high background.
            get { return 70; }
        }

        public override void Dispose()
        {
            // The null check lets Dispose run more than once.
            if (button != null)
            {
                button.OnInteraction -= OnInteraction;
                button.OnRemoved -= OnRemoved;
            }
            button = null;
            base.Dispose();
        }
    }
}

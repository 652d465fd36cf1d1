/*
 * Shows a layout's title, which fades in and slides right into place over 250 ms from creation,
 * then stays put while its text keeps following layout.Title.
 */
using Microsoft.Xna.Framework;
using Quasar.GUI;
using Quasar;
using Quasar.Meshes.Text;
using Quasar.GameUtils.Meshes.Text;
using Quasar.Global;
using InfinityDanger.Logic.Boss;
using Quasar.GameUtils.Template;
using Quasar.Items._2D;
using Quasar.Elements.Cameras;

namespace InfinityDanger.Template
{
    class ANLayoutTitle : Element
    {
        Layout layout;
        BasicText text;
        /// <summary>
        /// Taken from the default timer at construction, which starts the animation.
        /// </summary>
        long startTime;
        Vector3 translation;

        public ANLayoutTitle(Layout layout)
        {
            text = new BasicText(GameTemplate.TitleFont, 
                new TextDrawProperties(1, Vector2.Zero, Quasar.Meshes.Text.HorizontalAlignment.Left), 40);
            text.Transform.Translation = new Vector3(220, 0, 0);

            // Resting position as a fraction of the pseudo back buffer: 19% across and 40% down.
            translation = new Vector3(Camera2D.PseudoBackBufferWidth * 0.19f, Camera2D.PseudoBackBufferHeight * 0.4f, 0);
            base.Transform.Translation = translation;
            this.layout = layout;

            text.Text = layout.Title;
            text.Diffuse = GameTemplate.TitleColor;

            addChild(text);

            startTime = Quasar.Global.Timer.DefaultTimer.TotalTime;
        }

        protected override void DoUpdate()
        {
            long diff = Quasar.Global.Timer.DefaultTimer.TotalTime - startTime;

            float animTime = 250;

            if (diff > animTime)
            {
                Transform.Scale = Vector3.One;
                text.Alpha = 1;
                Transform.Translation = translation;
            }
            else
            {
                // Elapsed milliseconds over 250 give a fraction from 0 to 1. At 125 ms, alpha is
                // 0.5 and the title sits 10 units left of its resting x.
                float frac = (Quasar.Global.Timer.DefaultTimer.TotalTime - startTime) / animTime;
                text.Alpha = GameMath.Interpolate(0, 1, frac);
                Transform.Translation = translation - new Vector3(GameMath.Interpolate(20, 0, frac), 0, 0);
            }

            // Refreshed every frame, so changes to the layout's title show.
            text.Text = layout.Title;

            base.DoUpdate();
        }
    }
}

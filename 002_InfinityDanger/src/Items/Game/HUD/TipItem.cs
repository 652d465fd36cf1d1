/*
 * Builds a HUD panel that shows one localized tip, then advances the shared tip index and saves
 * the config so that the next panel shows the following tip.
 */
using Quasar;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Meshes;
using Quasar.Meshes.Text;
using Quasar.Elements.Cameras;
using Quasar.GameUtils.Template;
using Quasar.Language;
using InfinityDanger.Config;

namespace InfinityDanger.Items.Game.HUD
{
    class TipItem : RenderItem
    {
        const int TIPS_COUNT = 17;

        public static int NextTip;

        public TipItem()
        {
            HUDDetailRectangle box = new HUDDetailRectangle(new Vector2(Camera2D.PseudoBackBufferWidth * 0.8f, 200));
            box.Offset = new Vector2(0, GameTemplate.StandardFont.FontInfo.LineHeight * 0.5f);
            addMesh(box);

            TextBoxMesh tipText = new TextBoxMesh(GameTemplate.StandardFont, new TextBoxDrawProperties(HorizontalAlignment.CENTER, new Vector2(Camera2D.PseudoBackBufferWidth * 0.8f, 200), 1, VerticalAlignment.TOP, Vector2.Zero), 200);
            tipText.Text = LanguageManager.Texts["TIP_" + NextTip];
            // Wraps after the last tip. With 17 tips, index 16 becomes (16 + 1) % 17 = 0, so the
            // texts TIP_0 to TIP_16 must all exist.
            NextTip = (NextTip + 1) % TIPS_COUNT;
            addMesh(tipText);
            
            GameConfig.SaveConfig();
        }
    }
}

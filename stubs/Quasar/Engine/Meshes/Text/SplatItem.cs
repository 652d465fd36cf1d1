// Stand-in for the engine's splat title: a big text that pops in when splatted, not drawn.
using Microsoft.Xna.Framework;

namespace Quasar.Meshes.Text
{
    /// <summary>
    /// A title text of a given size that is "splatted" onto the screen. It keeps its text;
    /// nothing is drawn.
    /// </summary>
    public class SplatItem : RenderItem
    {
        #region Fields
        private readonly TextMesh textMesh;
        private readonly Vector2 size;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the splat with its size and font.
        /// </summary>
        public SplatItem(Vector2 size, BitmapFont font)
        {
            this.size = size;
            textMesh = new TextMesh(font, new TextDrawProperties(1f, HorizontalAlignment.Center));
            addMesh(textMesh);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The splat's text.
        /// </summary>
        public string Text
        {
            get { return textMesh.Text; }
            set { textMesh.Text = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Starts the splat animation; there is nothing to animate when nothing is drawn.
        /// </summary>
        public void DoSplat()
        {
        }
        #endregion
    }
}

// Stand-in for the engine's splat title: a big text that pops in when splatted, not drawn.
using Microsoft.Xna.Framework;

namespace Quasar.Meshes.Text
{
    /// <summary>Keeps its text; nothing is drawn.</summary>
    public class SplatItem : RenderItem
    {
        #region Fields
        private readonly TextMesh textMesh;
        #endregion

        #region Constructors
        public SplatItem(Vector2 size, BitmapFont font)
        {
            textMesh = new TextMesh(font, new TextDrawProperties(1f, HorizontalAlignment.Center));
            addMesh(textMesh);
        }
        #endregion

        #region Properties
        public string Text
        {
            get { return textMesh.Text; }
            set { textMesh.Text = value; }
        }
        #endregion

        #region Methods
        /// <summary>Would start the pop-in animation; does nothing here.</summary>
        public void DoSplat()
        {
        }
        #endregion
    }
}

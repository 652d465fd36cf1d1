// Stand-in for the framework's basic text: an element showing one line of text (nothing drawn).
using Microsoft.Xna.Framework;
using Quasar.Meshes.Text;

namespace Quasar.GameUtils.Meshes.Text
{
    /// <summary>
    /// Element holding one text mesh, with its text, colour and alpha. Nothing is drawn.
    /// </summary>
    public class BasicText : RenderItem
    {
        #region Fields
        private TextMesh textMesh;
        #endregion

        #region Properties
        /// <summary>
        /// The text.
        /// </summary>
        public string Text
        {
            get { return textMesh.Text; }
            set { textMesh.Text = value; }
        }

        /// <summary>
        /// Opacity of the text.
        /// </summary>
        public float Alpha
        {
            get { return textMesh.Alpha; }
            set { textMesh.Alpha = value; }
        }

        /// <summary>
        /// The text mesh.
        /// </summary>
        public TextMesh TextMesh
        {
            get { return textMesh; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates an empty text with a font, layout settings and the expected text length.
        /// </summary>
        public BasicText(BitmapFont font, TextDrawProperties properties, int maxLength)
        {
            textMesh = new TextMesh(font, properties, maxLength);
            addMesh(textMesh);
        }
        #endregion
    }
}

// Stand-in for the framework's basic text: an element showing one line of text (nothing drawn).
using Microsoft.Xna.Framework;
using Quasar.Meshes.Text;

namespace Quasar.GameUtils.Meshes.Text
{
    public class BasicText : RenderItem
    {
        #region Fields
        private TextMesh textMesh;
        #endregion

        #region Properties
        public string Text
        {
            get { return textMesh.Text; }
            set { textMesh.Text = value; }
        }

        public float Alpha
        {
            get { return textMesh.Alpha; }
            set { textMesh.Alpha = value; }
        }
        #endregion

        #region Constructors
        /// <summary>Starts empty; <paramref name="maxLength"/> is the expected text length.</summary>
        public BasicText(BitmapFont font, TextDrawProperties properties, int maxLength)
        {
            textMesh = new TextMesh(font, properties, maxLength);
            addMesh(textMesh);
        }
        #endregion
    }
}

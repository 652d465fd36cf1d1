// Stand-in for the engine's text box mesh: wrapped text in a box, not drawn.
using Quasar.Meshes;

namespace Quasar.Meshes.Text
{
    /// <summary>
    /// Text wrapped inside a box. It keeps its text and layout; nothing is drawn.
    /// </summary>
    public class TextBoxMesh : Mesh
    {
        #region Fields
        private readonly BitmapFont font;
        private readonly TextBoxDrawProperties properties;
        private string text = string.Empty;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates an empty text box with a font, layout settings and the expected text length.
        /// </summary>
        public TextBoxMesh(BitmapFont font, TextBoxDrawProperties properties, int maxLength = 0)
        {
            this.font = font;
            this.properties = properties;
            Offset = properties.Offset;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The text; a null value is kept as empty.
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value ?? string.Empty; }
        }
        #endregion
    }
}

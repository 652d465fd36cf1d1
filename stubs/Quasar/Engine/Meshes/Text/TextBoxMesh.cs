// Stand-in for the engine's text box mesh: wrapped text in a box, not drawn.
using Quasar.Meshes;

namespace Quasar.Meshes.Text
{
    /// <summary>Keeps its text and layout; nothing is drawn.</summary>
    public class TextBoxMesh : Mesh
    {
        #region Fields
        private string text = string.Empty;
        #endregion

        #region Constructors
        /// <summary>
        /// Starts empty, at the offset of <paramref name="properties"/>; <paramref name="maxLength"/>
        /// is the expected length, not a limit.
        /// </summary>
        public TextBoxMesh(BitmapFont font, TextBoxDrawProperties properties, int maxLength = 0)
        {
            Offset = properties.Offset;
        }
        #endregion

        #region Properties
        /// <summary>A null value is kept as empty.</summary>
        public string Text
        {
            get { return text; }
            set { text = value ?? string.Empty; }
        }
        #endregion
    }
}

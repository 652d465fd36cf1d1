// Stand-in for the engine's text mesh: a line of text with font, scale and alignment, not drawn.
using System.Text;
using Quasar.Meshes;

namespace Quasar.Meshes.Text
{
    /// <summary>
    /// The text lives in <see cref="StringBuilder"/>, so setting <see cref="Text"/> and editing the
    /// builder are the same; nothing is drawn.
    /// </summary>
    public class TextMesh : Mesh
    {
        #region Fields
        private readonly StringBuilder text;
        private float scale;
        private HorizontalAlignment alignment;
        #endregion

        #region Constructors
        /// <summary>Starts empty; <paramref name="maxLength"/> is the expected length, not a limit.</summary>
        public TextMesh(BitmapFont font, TextDrawProperties properties, int maxLength = 0, bool dynamicText = false)
        {
            text = new StringBuilder(maxLength > 0 ? maxLength : 16);
            scale = properties.Scale;
            alignment = properties.Alignment;
            Offset = properties.Offset;
        }
        #endregion

        #region Properties
        public string Text
        {
            get { return text.ToString(); }
            set
            {
                text.Length = 0;
                text.Append(value);
            }
        }

        public StringBuilder StringBuilder
        {
            get { return text; }
        }

        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        /// <summary>About the offset.</summary>
        public HorizontalAlignment Alignment
        {
            get { return alignment; }
            set { alignment = value; }
        }
        #endregion
    }
}

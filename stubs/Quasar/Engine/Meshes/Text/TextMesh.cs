// Stand-in for the engine's text mesh: a line of text with font, scale and alignment, not drawn.
using System.Text;
using Quasar.Meshes;

namespace Quasar.Meshes.Text
{
    /// <summary>
    /// A line of text. The text lives in <see cref="StringBuilder"/>, so setting <see cref="Text"/>
    /// and editing the builder are the same; nothing is drawn.
    /// </summary>
    public class TextMesh : Mesh
    {
        #region Fields
        private readonly StringBuilder text;
        private readonly BitmapFont font;
        private readonly bool dynamicText;
        private float scale;
        private HorizontalAlignment alignment;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates an empty text mesh with a font, layout settings, the expected text length and
        /// whether the text changes often.
        /// </summary>
        public TextMesh(BitmapFont font, TextDrawProperties properties, int maxLength = 0, bool dynamicText = false)
        {
            this.font = font;
            this.dynamicText = dynamicText;
            text = new StringBuilder(maxLength > 0 ? maxLength : 16);
            scale = properties.Scale;
            alignment = properties.Alignment;
            Offset = properties.Offset;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The text.
        /// </summary>
        public string Text
        {
            get { return text.ToString(); }
            set
            {
                text.Length = 0;
                text.Append(value);
            }
        }

        /// <summary>
        /// The text as an editable builder.
        /// </summary>
        public StringBuilder StringBuilder
        {
            get { return text; }
        }

        /// <summary>
        /// Text scale.
        /// </summary>
        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        /// <summary>
        /// Horizontal alignment about the offset.
        /// </summary>
        public HorizontalAlignment Alignment
        {
            get { return alignment; }
            set { alignment = value; }
        }
        #endregion
    }
}

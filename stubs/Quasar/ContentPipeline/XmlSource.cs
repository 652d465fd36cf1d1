// Stand-in for the engine's XmlSource content type: the text of one XML content file.
namespace Quasar.ContentPipeline
{
    /// <summary>
    /// An XML content file as loaded by <see cref="XmlContentManager"/>: its whole text.
    /// </summary>
    public class XmlSource
    {
        #region Fields

        private readonly string xmlCode;

        #endregion

        #region Properties

        /// <summary>
        /// The XML text of the file.
        /// </summary>
        public string XmlCode
        {
            get { return xmlCode; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Wraps the given XML text.
        /// </summary>
        public XmlSource(string xmlCode)
        {
            this.xmlCode = xmlCode;
        }

        #endregion
    }
}

// Stand-in for the engine's XmlSource content type: the text of one XML content file.
namespace Quasar.ContentPipeline
{
    public class XmlSource
    {
        #region Fields

        private readonly string xmlCode;

        #endregion

        #region Properties

        public string XmlCode
        {
            get { return xmlCode; }
        }

        #endregion

        #region Constructors

        public XmlSource(string xmlCode)
        {
            this.xmlCode = xmlCode;
        }

        #endregion
    }
}

// Stand-in for the engine's language string table: text by key.
using System.Collections.Generic;

namespace Quasar.Language
{
    /// <summary>
    /// Strings of one language by key. A key with no string reads as the key itself.
    /// </summary>
    public class LanguageTexts
    {
        #region Fields

        private readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        #endregion

        #region Properties

        /// <summary>
        /// The text for the key, or the key itself when the language has no such string.
        /// </summary>
        public string this[string key]
        {
            get
            {
                string text;
                if (key != null && texts.TryGetValue(key, out text))
                {
                    return text;
                }
                return key;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the text of a key, replacing any earlier one.
        /// </summary>
        public void Set(string key, string text)
        {
            texts[key] = text;
        }

        #endregion
    }
}

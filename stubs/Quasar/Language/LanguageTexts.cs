// Stand-in for the engine's language string table: text by key.
using System.Collections.Generic;

namespace Quasar.Language
{
    public class LanguageTexts
    {
        #region Fields

        private readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        #endregion

        #region Properties

        /// <summary>The key itself when the language has no such string.</summary>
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

        public void Set(string key, string text)
        {
            texts[key] = text;
        }

        #endregion
    }
}

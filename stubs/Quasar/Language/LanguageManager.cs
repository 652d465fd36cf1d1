// Stand-in for the engine's LanguageManager: loads the current language's strings from Content/Language.
using System;
using System.IO;
using System.Xml.Linq;

namespace Quasar.Language
{
    /// <summary>
    /// A language's strings are read from <c>Content/Language/&lt;Language&gt;.xml</c> under the program's
    /// folder, made of <c>&lt;Text key="..."&gt;text&lt;/Text&gt;</c> elements. A language with no file falls
    /// back to English.
    /// </summary>
    public static class LanguageManager
    {
        #region Fields

        /// <summary>Used when none is set and when a language has no strings file.</summary>
        public const string DefaultLanguage = "English";

        private static string language = DefaultLanguage;
        private static LanguageTexts texts;

        #endregion

        #region Properties

        /// <summary>Setting it loads that language's strings.</summary>
        public static string Language
        {
            get { return language; }
            set
            {
                language = string.IsNullOrEmpty(value) ? DefaultLanguage : value;
                texts = Load(language);
            }
        }

        /// <summary>Loaded on first use.</summary>
        public static LanguageTexts Texts
        {
            get
            {
                if (texts == null)
                {
                    texts = Load(language);
                }
                return texts;
            }
        }

        #endregion

        #region Methods

        private static string GetFilePath(string languageName)
        {
            return Path.Combine(AppContext.BaseDirectory, "Content", "Language", languageName + ".xml");
        }

        private static LanguageTexts Load(string languageName)
        {
            LanguageTexts result = new LanguageTexts();
            string path = GetFilePath(languageName);
            if (!File.Exists(path))
            {
                path = GetFilePath(DefaultLanguage);
                if (!File.Exists(path))
                {
                    return result;
                }
            }

            XDocument doc = XDocument.Load(path);
            foreach (XElement xe in doc.Root.Elements("Text"))
            {
                XAttribute key = xe.Attribute("key");
                if (key != null)
                {
                    result.Set(key.Value, xe.Value);
                }
            }
            return result;
        }

        #endregion
    }
}

// Stand-in for the engine's LanguageExtender: translates keys through the current language.
namespace Quasar.Language
{
    public static class LanguageExtender
    {
        #region Methods

        /// <summary>The current language's text for the key; text that is not a key comes back unchanged.</summary>
        public static string Translate(this string key)
        {
            return LanguageManager.Texts[key];
        }

        #endregion
    }
}

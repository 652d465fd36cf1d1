// Stand-in for the engine's splash screen section settings.
namespace Quasar.Sections
{
    /// <summary>Shown at start (section state 1).</summary>
    public class SplashScreenSection
    {
        #region Properties
        /// <summary>Name of the shader the splash screen is drawn with.</summary>
        public static string Shader { get; set; }
        #endregion
    }
}

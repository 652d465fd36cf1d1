// Stand-in for the engine's shader manager: effects by name.
using Microsoft.Xna.Framework.Graphics;
using Quasar.Render;

namespace Quasar.Shaders
{
    /// <summary>
    /// Shaders by name. No shader files ship and no graphics device is made, so a missing shader
    /// is a null placeholder.
    /// </summary>
    public static class ShaderManager
    {
        #region Fields
        private static readonly NamedCollection<Effect> shaders = new NamedCollection<Effect>(name => null);
        #endregion

        #region Properties
        /// <summary>
        /// Shaders by name.
        /// </summary>
        public static NamedCollection<Effect> Shaders
        {
            get { return shaders; }
        }
        #endregion
    }
}

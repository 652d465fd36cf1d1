// Stand-in for the engine's shader manager: effects by name.
using Microsoft.Xna.Framework.Graphics;
using Quasar.Render;

namespace Quasar.Shaders
{
    /// <summary>No shader files ship and no graphics device is made: a missing shader is null.</summary>
    public static class ShaderManager
    {
        #region Fields
        private static readonly NamedCollection<Effect> shaders = new NamedCollection<Effect>(name => null);
        #endregion

        #region Properties
        public static NamedCollection<Effect> Shaders
        {
            get { return shaders; }
        }
        #endregion
    }
}

// Stand-in for FarseerPhysics.Factories.BodyFactory: creates bodies in a world.
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Factories
{
    /// <summary>
    /// Creates bodies.
    /// </summary>
    public static class BodyFactory
    {
        #region Methods

        /// <summary>Creates an enabled static body at the position and adds it to the world.</summary>
        public static Body CreateBody(World world, Vector2 position)
        {
            return new Body(world, position);
        }

        #endregion
    }
}

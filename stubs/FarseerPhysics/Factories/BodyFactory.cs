// Stand-in for FarseerPhysics.Factories.BodyFactory: creates bodies in a world.
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Factories
{
    public static class BodyFactory
    {
        #region Methods

        /// <summary>The new body is enabled and static, and added to the world.</summary>
        public static Body CreateBody(World world, Vector2 position)
        {
            return new Body(world, position);
        }

        #endregion
    }
}

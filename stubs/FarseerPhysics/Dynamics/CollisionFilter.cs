// Stand-in for the fixture collision filter: categories, mask and group.
namespace FarseerPhysics.Dynamics
{
    /// <summary>
    /// Decides which fixtures may touch: two fixtures sharing a non-zero group always collide
    /// (positive group) or never do (negative group); otherwise each one's CollidesWith must
    /// include a category of the other.
    /// </summary>
    public class CollisionFilter
    {
        #region Properties

        public Category CollisionCategories { get; set; } = Category.Cat1;

        public Category CollidesWith { get; set; } = Category.All;

        public short CollisionGroup { get; set; }

        #endregion

        #region Methods

        public void AddCollisionCategory(Category category)
        {
            CollisionCategories |= category;
        }

        internal bool ShouldCollide(CollisionFilter other)
        {
            if (CollisionGroup != 0 && CollisionGroup == other.CollisionGroup)
            {
                return CollisionGroup > 0;
            }
            return (CollidesWith & other.CollisionCategories) != 0
                && (other.CollidesWith & CollisionCategories) != 0;
        }

        #endregion
    }
}

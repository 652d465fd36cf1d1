// Stand-in for FarseerPhysics.Dynamics.Category: collision category bits.
using System;

namespace FarseerPhysics.Dynamics
{
    /// <summary>
    /// Collision category bits a fixture belongs to or collides with.
    /// </summary>
    [Flags]
    public enum Category
    {
        /// <summary>No category.</summary>
        None = 0,

        /// <summary>Category 1, the one a new fixture belongs to.</summary>
        Cat1 = 1,

        /// <summary>Category 2.</summary>
        Cat2 = 2,

        /// <summary>Every category.</summary>
        All = ~0
    }
}

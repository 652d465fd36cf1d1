// Stand-in for FarseerPhysics.Dynamics.Category: collision category bits.
using System;

namespace FarseerPhysics.Dynamics
{
    [Flags]
    public enum Category
    {
        /// <summary>The one a new fixture belongs to.</summary>
        Cat1 = 1,

        Cat2 = 2,

        All = ~0
    }
}

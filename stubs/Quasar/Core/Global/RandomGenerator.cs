// Stand-in for the engine's random number helper: draws ints, floats, booleans and dice rolls.
using System;

namespace Quasar.Global
{
    public class RandomGenerator
    {
        #region Fields

        private readonly Random random;

        #endregion

        #region Constructors

        public RandomGenerator()
        {
            random = new Random();
        }

        #endregion

        #region Methods

        /// <summary>0 to <paramref name="max"/> - 1; 0 when max is 0 or less.</summary>
        public int Next(int max)
        {
            return max <= 0 ? 0 : random.Next(max);
        }

        public bool NextBool()
        {
            return random.Next(2) == 1;
        }

        /// <summary>[0, <paramref name="max"/>).</summary>
        public float NextFloat(float max)
        {
            return (float)random.NextDouble() * max;
        }

        /// <summary>[<paramref name="min"/>, <paramref name="max"/>).</summary>
        public float NextFloat(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }

        /// <summary>True with the given probability (0 never, 1 always).</summary>
        public bool RollDice(float probability)
        {
            return random.NextDouble() < probability;
        }

        #endregion
    }
}

// Stand-in for the engine's random number helper: draws ints, floats, booleans and dice rolls.
using System;

namespace Quasar.Global
{
    /// <summary>
    /// Random numbers for game logic, backed by <see cref="System.Random"/>.
    /// </summary>
    public class RandomGenerator
    {
        #region Fields

        private readonly Random random;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a generator with a time-based seed.
        /// </summary>
        public RandomGenerator()
        {
            random = new Random();
        }

        #endregion

        #region Methods

        /// <summary>
        /// An integer from 0 to <paramref name="max"/> - 1 (0 when max is 0 or less).
        /// </summary>
        public int Next(int max)
        {
            return max <= 0 ? 0 : random.Next(max);
        }

        /// <summary>
        /// True or false with equal chance.
        /// </summary>
        public bool NextBool()
        {
            return random.Next(2) == 1;
        }

        /// <summary>
        /// A float from 0 (included) to <paramref name="max"/> (excluded).
        /// </summary>
        public float NextFloat(float max)
        {
            return (float)random.NextDouble() * max;
        }

        /// <summary>
        /// A float from <paramref name="min"/> (included) to <paramref name="max"/> (excluded).
        /// </summary>
        public float NextFloat(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }

        /// <summary>
        /// True with the given probability (0 never, 1 always).
        /// </summary>
        public bool RollDice(float probability)
        {
            return random.NextDouble() < probability;
        }

        #endregion
    }
}

// Stand-in for the framework's shared object pool: one pool per type of objects made with new().
using System.Collections.Generic;

namespace Quasar.GameUtils.Logic
{
    /// <summary>
    /// A shared pool per type. <see cref="Fetch"/> hands out a stored object, or a new one when none
    /// is stored; <see cref="Insert"/> stores an object for reuse, up to the capacity.
    /// </summary>
    public static class Pool<T> where T : new()
    {
        #region Fields

        private static readonly Stack<T> items = new Stack<T>();
        private static int capacity = int.MaxValue;

        #endregion

        #region Methods

        /// <summary>
        /// Sets how many objects the pool keeps at most.
        /// </summary>
        public static void SetCapacity(int value)
        {
            capacity = value;
            while (items.Count > capacity)
            {
                items.Pop();
            }
        }

        /// <summary>
        /// A stored object, or a new one when none is stored.
        /// </summary>
        public static T Fetch()
        {
            return items.Count > 0 ? items.Pop() : new T();
        }

        /// <summary>
        /// Stores an object for reuse; dropped when the pool is full.
        /// </summary>
        public static void Insert(T item)
        {
            if (items.Count < capacity)
            {
                items.Push(item);
            }
        }

        #endregion
    }
}

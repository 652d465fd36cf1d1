// Stand-in for the framework's shared object pool: one pool per type of objects made with new().
using System.Collections.Generic;

namespace Quasar.GameUtils.Logic
{
    public static class Pool<T> where T : new()
    {
        #region Fields

        private static readonly Stack<T> items = new Stack<T>();
        private static int capacity = int.MaxValue;

        #endregion

        #region Methods

        /// <summary>Most objects the pool keeps (unlimited by default); extra stored ones are dropped at once.</summary>
        public static void SetCapacity(int value)
        {
            capacity = value;
            while (items.Count > capacity)
            {
                items.Pop();
            }
        }

        /// <summary>The last object stored, or a new one when none is stored.</summary>
        public static T Fetch()
        {
            return items.Count > 0 ? items.Pop() : new T();
        }

        /// <summary>Dropped when the pool is full.</summary>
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

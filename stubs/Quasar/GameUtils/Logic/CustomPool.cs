// Stand-in for the framework's object pool: reuses objects made by a creator.
using System.Collections.Generic;

namespace Quasar.GameUtils.Logic
{
    /// <summary>
    /// A pool of reusable objects. <see cref="Fetch"/> hands out a stored object, or a new one from
    /// the creator when none is stored; <see cref="Insert"/> stores an object for reuse.
    /// </summary>
    public class CustomPool<T>
    {
        #region Fields

        private readonly ICreator<T> creator;
        private readonly Stack<T> items;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an empty pool with room for <paramref name="capacity"/> objects.
        /// </summary>
        public CustomPool(ICreator<T> creator, int capacity)
        {
            this.creator = creator;
            items = new Stack<T>(capacity);
        }

        #endregion

        #region Methods

        /// <summary>
        /// A stored object, or a new one when none is stored.
        /// </summary>
        public T Fetch()
        {
            return items.Count > 0 ? items.Pop() : creator.Create();
        }

        /// <summary>
        /// Stores an object for reuse.
        /// </summary>
        public void Insert(T item)
        {
            items.Push(item);
        }

        #endregion
    }
}

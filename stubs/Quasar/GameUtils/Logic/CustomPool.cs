// Stand-in for the framework's object pool: reuses objects made by a creator.
using System.Collections.Generic;

namespace Quasar.GameUtils.Logic
{
    public class CustomPool<T>
    {
        #region Fields

        private readonly ICreator<T> creator;
        private readonly Stack<T> items;

        #endregion

        #region Constructors

        /// <summary>Starts empty; the capacity is not a limit.</summary>
        public CustomPool(ICreator<T> creator, int capacity)
        {
            this.creator = creator;
            items = new Stack<T>(capacity);
        }

        #endregion

        #region Methods

        /// <summary>The last object stored, or a new one from the creator when none is stored.</summary>
        public T Fetch()
        {
            return items.Count > 0 ? items.Pop() : creator.Create();
        }

        public void Insert(T item)
        {
            items.Push(item);
        }

        #endregion
    }
}

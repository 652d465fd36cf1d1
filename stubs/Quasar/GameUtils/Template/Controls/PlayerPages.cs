// Stand-in for the framework's paged lists of a player's items (awards, stats): nothing drawn.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.GUI;

namespace Quasar.GameUtils.Template.Controls
{
    /// <summary>A number of items per page; accept turns the page (wrapping), back cancels.</summary>
    public abstract class PlayerPages<T> : PagedControl
    {
        #region Fields
        private int itemsPerPage;
        private PlayerIndex player;
        #endregion

        #region Properties
        public PlayerIndex Player
        {
            get { return player; }
        }

        protected abstract IList<T> Items { get; }

        /// <summary>At least 1.</summary>
        public override int NumPages
        {
            get
            {
                int count = Items.Count;
                return count == 0 ? 1 : (count + itemsPerPage - 1) / itemsPerPage;
            }
        }

        public List<T> PageItems
        {
            get
            {
                IList<T> all = Items;
                List<T> page = new List<T>();
                for (int i = CurrentPage * itemsPerPage; i < all.Count && i < (CurrentPage + 1) * itemsPerPage; i++)
                {
                    page.Add(all[i]);
                }
                return page;
            }
        }
        #endregion

        #region Constructors
        protected PlayerPages(int itemsPerPage, Layout layout, PlayerIndex player)
            : base(layout, true)
        {
            this.itemsPerPage = itemsPerPage < 1 ? 1 : itemsPerPage;
            this.player = player;
        }
        #endregion
    }
}

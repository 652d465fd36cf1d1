// Stand-in for the framework's stats control: a player's stats shown page by page (nothing drawn).
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Stats;
using Quasar.GUI;

namespace Quasar.GameUtils.Template.Controls
{
    /// <summary>
    /// The game's stats with a player's values, a number per page; accept turns the page (wrapping),
    /// back cancels. Nothing is drawn.
    /// </summary>
    public class Stats : PagedControl
    {
        #region Fields
        private int statsPerPage;
        private PlayerIndex player;
        #endregion

        #region Properties
        /// <summary>
        /// Player whose stats are shown.
        /// </summary>
        public PlayerIndex Player
        {
            get { return player; }
        }

        /// <summary>
        /// Number of pages (at least 1).
        /// </summary>
        public override int NumPages
        {
            get
            {
                int count = StatsManager.Instance.Stats.Count;
                return count == 0 ? 1 : (count + statsPerPage - 1) / statsPerPage;
            }
        }

        /// <summary>
        /// Stats on the page shown.
        /// </summary>
        public List<Stat> PageStats
        {
            get
            {
                IList<Stat> all = StatsManager.Instance.Stats;
                List<Stat> page = new List<Stat>();
                for (int i = CurrentPage * statsPerPage; i < all.Count && i < (CurrentPage + 1) * statsPerPage; i++)
                {
                    page.Add(all[i]);
                }
                return page;
            }
        }

        /// <summary>
        /// Type name of the control.
        /// </summary>
        public override string ControlType
        {
            get { return "Stats"; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the stats pages of a player.
        /// </summary>
        public Stats(int statsPerPage, Layout layout, PlayerIndex player)
            : base(layout, true)
        {
            this.statsPerPage = statsPerPage < 1 ? 1 : statsPerPage;
            this.player = player;
        }
        #endregion
    }
}

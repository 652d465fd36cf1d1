// Stand-in for the framework's stats control: a player's stats shown page by page (nothing drawn).
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Stats;
using Quasar.GUI;

namespace Quasar.GameUtils.Template.Controls
{
    /// <summary>
    /// The game's stats with a player's values, a number per page.
    /// </summary>
    public class Stats : PlayerPages<Stat>
    {
        #region Properties
        /// <summary>
        /// The game's stats, in definition order.
        /// </summary>
        protected override IList<Stat> Items
        {
            get { return StatsManager.Instance.Stats; }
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
            : base(statsPerPage, layout, player)
        {
        }
        #endregion
    }
}

// Stand-in for the framework's stats control: a player's stats shown page by page (nothing drawn).
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Stats;
using Quasar.GUI;

namespace Quasar.GameUtils.Template.Controls
{
    public class Stats : PlayerPages<Stat>
    {
        #region Properties
        /// <summary>In definition order.</summary>
        protected override IList<Stat> Items
        {
            get { return StatsManager.Instance.Stats; }
        }

        public override string ControlType
        {
            get { return "Stats"; }
        }
        #endregion

        #region Constructors
        public Stats(int statsPerPage, Layout layout, PlayerIndex player)
            : base(statsPerPage, layout, player)
        {
        }
        #endregion
    }
}

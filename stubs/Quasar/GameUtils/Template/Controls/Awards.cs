// Stand-in for the framework's awards control: a player's awards shown page by page (nothing drawn).
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Awards;
using Quasar.GUI;

namespace Quasar.GameUtils.Template.Controls
{
    /// <summary>
    /// The game's awards and whether a player has them, a number per page.
    /// </summary>
    public class Awards : PlayerPages<Award>
    {
        #region Properties
        /// <summary>
        /// The game's awards, in definition order.
        /// </summary>
        protected override IList<Award> Items
        {
            get { return AwardManager.Instance.Awards; }
        }

        /// <summary>
        /// Type name of the control.
        /// </summary>
        public override string ControlType
        {
            get { return "Awards"; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the awards pages of a player.
        /// </summary>
        public Awards(int awardsPerPage, Layout layout, PlayerIndex player)
            : base(awardsPerPage, layout, player)
        {
        }
        #endregion
    }
}

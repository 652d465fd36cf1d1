// Stand-in for the framework's awards control: a player's awards shown page by page (nothing drawn).
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Awards;
using Quasar.GUI;

namespace Quasar.GameUtils.Template.Controls
{
    /// <summary>
    /// The game's awards and whether a player has them, a number per page; accept turns the page
    /// (wrapping), back cancels. Nothing is drawn.
    /// </summary>
    public class Awards : PagedControl
    {
        #region Fields
        private int awardsPerPage;
        private PlayerIndex player;
        #endregion

        #region Properties
        /// <summary>
        /// Player whose awards are shown.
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
                int count = AwardManager.Instance.Awards.Count;
                return count == 0 ? 1 : (count + awardsPerPage - 1) / awardsPerPage;
            }
        }

        /// <summary>
        /// Awards on the page shown.
        /// </summary>
        public List<Award> PageAwards
        {
            get
            {
                IList<Award> all = AwardManager.Instance.Awards;
                List<Award> page = new List<Award>();
                for (int i = CurrentPage * awardsPerPage; i < all.Count && i < (CurrentPage + 1) * awardsPerPage; i++)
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
            get { return "Awards"; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates the awards pages of a player.
        /// </summary>
        public Awards(int awardsPerPage, Layout layout, PlayerIndex player)
            : base(layout, true)
        {
            this.awardsPerPage = awardsPerPage < 1 ? 1 : awardsPerPage;
            this.player = player;
        }
        #endregion
    }
}

// Stand-in for the framework's awards control: a player's awards shown page by page (nothing drawn).
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Awards;
using Quasar.GUI;

namespace Quasar.GameUtils.Template.Controls
{
    public class Awards : PlayerPages<Award>
    {
        #region Properties
        /// <summary>In definition order.</summary>
        protected override IList<Award> Items
        {
            get { return AwardManager.Instance.Awards; }
        }

        public override string ControlType
        {
            get { return "Awards"; }
        }
        #endregion

        #region Constructors
        public Awards(int awardsPerPage, Layout layout, PlayerIndex player)
            : base(awardsPerPage, layout, player)
        {
        }
        #endregion
    }
}

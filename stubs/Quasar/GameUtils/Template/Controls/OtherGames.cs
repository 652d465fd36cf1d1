// Stand-in for the framework's other-games control: a list of the maker's games browsed one by one (nothing drawn).
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Quasar.GUI;

namespace Quasar.GameUtils.Template.Controls
{
    /// <summary>One game per page; accept shows the next one up to the last, back cancels.</summary>
    public class OtherGames : PagedControl
    {
        #region Fields
        private List<OtherGame> games = new List<OtherGame>();
        #endregion

        #region Properties
        public int CurrentItemIndex
        {
            get { return CurrentPage; }
        }

        public int NumItems
        {
            get { return games.Count; }
        }

        /// <summary>One page per game (at least 1).</summary>
        public override int NumPages
        {
            get { return games.Count < 1 ? 1 : games.Count; }
        }

        /// <summary>In the order they were added.</summary>
        public IReadOnlyList<OtherGame> Games
        {
            get { return games; }
        }

        public override string ControlType
        {
            get { return "OtherGames"; }
        }
        #endregion

        #region Constructors
        public OtherGames(Layout layout)
            : base(layout, false)
        {
        }
        #endregion

        #region Methods
        public void AddItem(string name, string description, Texture2D boxArt, Texture2D screenshot)
        {
            games.Add(new OtherGame(name));
        }
        #endregion
    }
}

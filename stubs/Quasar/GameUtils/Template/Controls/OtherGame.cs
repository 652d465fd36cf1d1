// Stand-in for the framework's other-games entry: one game of the other-games list.
using Microsoft.Xna.Framework.Graphics;

namespace Quasar.GameUtils.Template.Controls
{
    /// <summary>
    /// One game of the other-games list.
    /// </summary>
    public class OtherGame
    {
        #region Properties
        /// <summary>Name of the game.</summary>
        public string Name { get; private set; }

        /// <summary>Description of the game.</summary>
        public string Description { get; private set; }

        /// <summary>Box art.</summary>
        public Texture2D BoxArt { get; private set; }

        /// <summary>Screenshot.</summary>
        public Texture2D Screenshot { get; private set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a game entry.
        /// </summary>
        public OtherGame(string name, string description, Texture2D boxArt, Texture2D screenshot)
        {
            Name = name;
            Description = description;
            BoxArt = boxArt;
            Screenshot = screenshot;
        }
        #endregion
    }
}

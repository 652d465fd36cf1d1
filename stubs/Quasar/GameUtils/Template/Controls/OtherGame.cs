// Stand-in for the framework's other-games entry: one game of the other-games list.
using Microsoft.Xna.Framework.Graphics;

namespace Quasar.GameUtils.Template.Controls
{
    public class OtherGame
    {
        #region Properties
        public string Name { get; private set; }

        public string Description { get; private set; }

        public Texture2D BoxArt { get; private set; }

        public Texture2D Screenshot { get; private set; }
        #endregion

        #region Constructors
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

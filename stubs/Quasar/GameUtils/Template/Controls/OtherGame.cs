// Stand-in for the framework's other-games entry: one game of the other-games list.
using Microsoft.Xna.Framework.Graphics;

namespace Quasar.GameUtils.Template.Controls
{
    public class OtherGame
    {
        #region Properties
        public string Name { get; private set; }
        #endregion

        #region Constructors
        public OtherGame(string name, string description, Texture2D boxArt, Texture2D screenshot)
        {
            Name = name;
        }
        #endregion
    }
}

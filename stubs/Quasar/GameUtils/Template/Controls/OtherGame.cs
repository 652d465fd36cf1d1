// Stand-in for the framework's other-games entry: one game of the other-games list.
namespace Quasar.GameUtils.Template.Controls
{
    public class OtherGame
    {
        #region Properties
        public string Name { get; private set; }
        #endregion

        #region Constructors
        public OtherGame(string name)
        {
            Name = name;
        }
        #endregion
    }
}

/*
 * Passes the mode to the engine's GameConfig as an int and casts it back to this game's GameMode
 * enum on read.
 */
using Quasar.GameUtils.Logic.Mode;

namespace InfinityDanger.Logic.Mode
{
    internal abstract class BaseGameConfig : GameConfig
    {
        public GameMode GameMode
        {
            get { return (GameMode)base.GameMode; }
        }


        protected BaseGameConfig(GameMode gameMode) : base((int)gameMode)
        {

        }
    }
}

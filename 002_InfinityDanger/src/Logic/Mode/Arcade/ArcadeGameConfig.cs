/*
 * Arcade base config: passes its GameMode up and supplies ArcadePersistentGameData, built from
 * itself, as each run's persistent data.
 */
using Quasar.GameUtils.Logic.Mode;

namespace InfinityDanger.Logic.Mode.Arcade
{
    internal abstract class ArcadeGameConfig : BaseGameConfig
    {
        protected ArcadeGameConfig(GameMode gameMode) : base(gameMode)
        {
        }

        public override PersistentGameData SetupPersistentData()
        {
            return new ArcadePersistentGameData(this);
        }
    }
}

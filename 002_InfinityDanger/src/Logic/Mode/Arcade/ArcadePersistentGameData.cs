/*
 * Creates a new ArcadeGameData for every round, so score, deaths and per-wave flags start fresh
 * while this object and its config carry over.
 */
using Quasar.GameUtils.Logic.Mode;

namespace InfinityDanger.Logic.Mode.Arcade
{
    class ArcadePersistentGameData : SimplePersistentGameData<ArcadeGameConfig>
    {
        public ArcadePersistentGameData(ArcadeGameConfig config) 
            : base(config)
        {
        }

        protected override GameData DoPrepareNextRound()
        {
            return new ArcadeGameData(this);
        }
    }
}

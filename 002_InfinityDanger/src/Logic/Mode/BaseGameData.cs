/*
 * Base for game data whose stage is the game's own Stage type: the Stage property recasts the base
 * value, and each load gets a new stage from StageLoader.
 */
using Quasar.GameUtils.Logic.Mode;
using Quasar.GameUtils.Player;
using InfinityDanger.Scores;

namespace InfinityDanger.Logic.Mode
{
    abstract class BaseGameData : GameData
    {
        public new Stage Stage
        {
            get { return base.Stage as Stage; }
        }

        public BaseGameData(PersistentGameData persistentData)
            : base(persistentData)
        {
        }


        protected override IStage DoLoadStage()
        {
            // Nuevo stage para cada partida
            return StageLoader.LoadStage();
        }
    }
}

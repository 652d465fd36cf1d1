/*
 * Builds a new Stage for the player index last set, which is held in a static field; until it is
 * set, the field holds the enum's default value.
 */
using Quasar.GameUtils.Logic.Mode;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Logic;
using Quasar.GameUtils.Player;

namespace InfinityDanger.Logic
{
    static class StageLoader
    {
        private static PlayerIndex playerIndex;
        public static PlayerIndex PlayerIndex
        {
            set { playerIndex = value; }
        }

        public static Stage LoadStage()
        {
            Stage stage = new Stage();
            stage.SetPlayer(playerIndex); 

            return stage;
        }
    }
}

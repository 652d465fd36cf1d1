// Stand-in for the framework's game config: the mode and players a game is started with.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Quasar.GameUtils.Logic.Mode
{
    public abstract class GameConfig : IDisposable
    {
        #region Fields

        private int gameMode;

        #endregion

        #region Properties

        public int GameMode
        {
            get { return gameMode; }
        }

        public abstract List<PlayerIndex> PlayerIndices { get; }

        public abstract List<uint> PlayerIds { get; }

        #endregion

        #region Constructors

        protected GameConfig(int gameMode)
        {
            this.gameMode = gameMode;
        }

        #endregion

        #region Methods

        /// <summary>The data kept across rounds; called by <see cref="GameManager.StartGame"/>.</summary>
        public abstract PersistentGameData SetupPersistentData();

        /// <summary>Called when the game is cleared.</summary>
        public virtual void Dispose()
        {
        }

        #endregion
    }
}

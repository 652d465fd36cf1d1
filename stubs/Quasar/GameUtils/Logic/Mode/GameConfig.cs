// Stand-in for the framework's game config: the mode and players a game is started with.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Quasar.GameUtils.Logic.Mode
{
    /// <summary>
    /// How a game is played: its mode number and its players. It sets up the data kept across rounds.
    /// </summary>
    public abstract class GameConfig : IDisposable
    {
        #region Fields

        private int gameMode;

        #endregion

        #region Properties

        /// <summary>
        /// The game's mode number.
        /// </summary>
        public int GameMode
        {
            get { return gameMode; }
        }

        /// <summary>
        /// The controller slots of the players.
        /// </summary>
        public abstract List<PlayerIndex> PlayerIndices { get; }

        /// <summary>
        /// The players' ids.
        /// </summary>
        public abstract List<uint> PlayerIds { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a config for the mode number.
        /// </summary>
        protected GameConfig(int gameMode)
        {
            this.gameMode = gameMode;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the data kept across the rounds of a game played with this config.
        /// </summary>
        public abstract PersistentGameData SetupPersistentData();

        /// <summary>
        /// Releases the config when the game is cleared.
        /// </summary>
        public virtual void Dispose()
        {
        }

        #endregion
    }
}

/*
 * Holds the single-player arcade setup: one gamepad index plus a list of player ids.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using InfinityDanger.Logic.Mode;
namespace InfinityDanger.Logic.Mode.Arcade.Solo
{
    class SoloGameConfig : ArcadeGameConfig
    {
        private uint lastId = 0;
        private List<PlayerIndex> indices = new List<PlayerIndex>();
        private List<uint> playerIds = new List<uint>();
        public SoloGameConfig(PlayerIndex index) : base(GameMode.ArcadeSolo)
        {
            SetPlayer(index);
        }
        public override List<PlayerIndex> PlayerIndices { get { return indices; } }
        public PlayerIndex PlayerIndex { get { return indices.Count == 0 ? PlayerIndex.One : indices[0]; } }
        public override List<uint> PlayerIds { get { return playerIds; } }
        /// <summary>
        /// The first call adds the index and later calls overwrite slot 0, but each call appends a
        /// fresh id; after the constructor and one more call, indices holds one entry and playerIds
        /// holds 0 and 1.
        /// </summary>
        public void SetPlayer(PlayerIndex index)
        {
            if (indices.Count == 0) indices.Add(index);
            else indices[0] = index;
            playerIds.Add(lastId++);
        }
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}

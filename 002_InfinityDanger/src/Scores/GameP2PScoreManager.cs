/*
 * Adapts a peer-to-peer score manager to GameHighscore records. It provides a lazily created
 * single instance, a helper that records a local player's score and level, a localized notice
 * text, and an award when scores are announced. Highscore objects are pooled with a capacity of
 * 10000: empty records are fetched from the pool and removed ones are put back.
 */
using System;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Quasar.Global;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.Language;
using Quasar.GameUtils.Logic;
using Quasar.Meshes;
using Quasar.Textures;
using Quasar.GameUtils.Meshes;
using Quasar.Elements;
using Microsoft.Xna.Framework.Input;
using Quasar.GUI.Elements;
using Quasar.GameUtils.Scores;
using Quasar.GameUtils.Player;
using Quasar.GameUtils.Awards;

namespace InfinityDanger.Scores
{
    class GameP2PScoreManager : SimpleP2PScoreManager
    {
        #region Singleton

        static GameP2PScoreManager instance;
        public static GameP2PScoreManager Instance
        {
            get
            {
                // Created on first access, with null session properties.
                if (instance == null)
                {
                    instance = new GameP2PScoreManager(null);
                }
                return instance;
            }
        }

        #endregion Singleton


        public void SetNewScore(PlayerIndex player, long score, uint maxLevel)
        {
            // The name comes from the player index, the time from the local clock, and the record
            // is marked local.
            SetNewScore(new GameHighscore(Quasar.GameUtils.Player.Player.GetPlayerName(player), score, DateTime.Now, maxLevel, true));
        }

        public override string NotifyMessage(SimpleHighscore highScore, uint worldPosition)
        {
            GameHighscore gh = highScore as GameHighscore;

            // Records of any other type get an empty notice.
            if (gh == null) return "";

            // The score and the rank are shown with thousands separators; the rank is 1-based, so table
            // position 0 is shown as 1.
            return string.Format(LanguageManager.Texts["SCORE_NOTIFY_{0}_{1}_{2}"],
                                                            GameMath.LongToString(gh.Score, "#,0"),
                                                            GameMath.UIntToString(gh.MaxLevel),                            
                                                            GameMath.UIntToString(worldPosition + 1, "#,0"));
        }

        public override void NotifyScores(Microsoft.Xna.Framework.PlayerIndex who)
        {
            base.NotifyScores(who);

            // After the base announcement, the player who asked is given the BragRights award.
            AwardManager.Instance.UnlockAward(who, GameAwards.BragRights);
            
        }

        protected GameP2PScoreManager(NetworkSessionProperties identifier)
            : base(identifier)
        {            
            // Sizes the pool before any record is fetched from it.
            Pool<GameHighscore>.SetCapacity(10000);
        }


        protected override Highscore CreateEmptyHighScore()
        {
            return Pool<GameHighscore>.Fetch();
        }

        protected override void HighscoreRemoved(Highscore hs)
        {
            GameHighscore gh = hs as GameHighscore;

            // Only GameHighscore objects go back into the pool, which matches what
            // CreateEmptyHighScore hands out.
            if(gh != null)
                Pool<GameHighscore>.Insert(gh);
        }

    }
}

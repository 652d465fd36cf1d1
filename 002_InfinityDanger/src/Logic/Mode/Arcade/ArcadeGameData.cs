/*
 * Tracks one arcade round: it hooks the new stage's events when the stage loads, turns them into
 * score, stats and award progress, and settles the leaderboard when the stage finishes.
 * DoLoadStage wires the boss, player, bullet, wave and timer events to the private handlers. These
 * handlers share the per-wave flags playerDied and piecesDestroyed, which stage_OnWaveStarted
 * resets. Every point goes through addScore so that the Nirvana and HighScore awards see it.
 * Update starts the game once the stage is Created and watches continuous fire while Playing;
 * FinishStage submits the solo-mode score before handing over to the base class.
 */
using System;
using System.Collections.Generic;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GameUtils.Logic;
using InfinityDanger.Logic.Mode.Arcade.Solo;
using Quasar.GameUtils.Stats;
using Quasar.GameUtils.Awards;
using Quasar.GameUtils.Player;
using InfinityDanger.Logic.Boss;
using Quasar.GameUtils.Scores;
using InfinityDanger.Scores;

namespace InfinityDanger.Logic.Mode.Arcade
{
    class ArcadeGameData : BaseGameData
    {
        /// <summary>
        /// Kept with its concrete type so the arcade config can be read; the base class receives
        /// the same object.
        /// </summary>
        protected ArcadePersistentGameData persistentData;

        /// <summary>
        /// Created per instance, and ArcadePersistentGameData builds a new instance for each round,
        /// so the score starts from zero every round.
        /// </summary>
        private SingleScoreManager scores;
        /// <summary>
        /// Counts deaths across the whole round; a wave start never resets it.
        /// </summary>
        private int deathCount;
        /// <summary>
        /// Per-wave flags, cleared in stage_OnWaveStarted. playerDied cancels the flawless bonus
        /// and the ZenAtWar check, and piecesDestroyed cancels Bushido.
        /// </summary>
        private bool playerDied;
        private bool piecesDestroyed;
        /// <summary>
        /// Timer readings: lastShoot holds the time of the previous player bullet and lastNoShoot
        /// the last Playing frame without fire. Both start at 0, so until they are first set the
        /// gaps are measured from timer time 0.
        /// </summary>
        private long lastShoot, lastNoShoot;

        public event WaveHandler OnWaveEnd;

        /// <summary>
        /// Raised at the end of OnWaveEnded with the wave's time, the par time, the three score
        /// parts, the multiplier and the total actually added.
        /// </summary>
        public delegate void WaveHandler(int wave, int time, int parTime, int timeScore, int flawlessScore, int waveEndScore, float scoreFactor, int totalScore);
        
        public ArcadeGameData(ArcadePersistentGameData persistentData) : base(persistentData)
        {
            this.persistentData = persistentData;
            
            modeDescription = "";
            modeShortDescription = "";
            modeTitle = "";

            scores = new SingleScoreManager();
        }

        public SingleScoreManager Score
        {
            get { return scores; }
        }

        public int DeathCount
        {
            get { return deathCount; }
        }

        /// <summary>
        /// Returns 0 while no stage is loaded; otherwise returns the wave manager's current wave.
        /// </summary>
        public int CurrentLevel
        {
            get
            {
                if (Stage == null)
                    return 0;

                return Stage.WaveManager.CurrentWave;
            }
        }

        /// <summary>
        /// StageLoader keeps the index in a static field that LoadStage reads, so this has to run
        /// before the stage is loaded. Only the first configured player is used.
        /// </summary>
        public override void PrepareNextStage()
        {
            StageLoader.PlayerIndex = persistentData.Config.PlayerIndices[0];
        }

        /// <summary>
        /// Subscribes to the events of the stage just built; each load yields a new stage, so the
        /// handlers attach only to it. The cast assumes StageLoader returned a Stage.
        /// </summary>
        protected override IStage DoLoadStage()
        {
            Stage result = base.DoLoadStage() as Stage;

            result.WaveManager.OnTimeOut += OnTimeOut;
            
            result.OnWaveStarted += stage_OnWaveStarted;
            result.OnWaveEnd += OnWaveEnded;
            result.Player.OnDeath += OnDeath;
            result.OnPlayerBulletSpawn += OnPlayerBulletSpawn;
            result.Boss.Core.OnChildDeath += Core_OnChildDeath;
            result.Boss.OnDie += Boss_OnDie;

            return result;
        }
        /// <summary>
        /// The award checks run before the remaining attachments are credited. Crediting them sets
        /// piecesDestroyed, so Bushido could never unlock while any piece was still alive if the
        /// order were swapped.
        /// </summary>
        void Boss_OnDie(Boss.Boss boss)
        {
            // Premio por acabar sin destruir piezas.
            if (!piecesDestroyed)
            {
                AwardManager.Instance.UnlockAward(Stage.Player.Owner, GameAwards.Bushido);
            }

            // Premio por acabar con el tiempo casi agotado
            if (Stage.WaveManager.RemainingTime <= 5000)
            {
                AwardManager.Instance.UnlockAward(Stage.Player.Owner, GameAwards.DieAlready);
            }

            // También hay que anotar, puerco
            foreach (AttachmentPoint att in boss.Core.Attachments)
            {
                // Pieces still alive when the boss dies are scored as if destroyed, with isSibling
                // false so that they count.
                if (att.AttachedItem != null && att.AttachedItem.IsAlive)
                    Core_OnChildDeath(att.AttachedItem, false);
            }
        }

        void OnPlayerBulletSpawn(Stage s, PlayerBullet bullet)
        {

            // Needs wave 9 or later, no death in the current wave, and more than 10000 timer units
            // since the previous bullet. lastShoot is updated after the check, so the gap runs
            // back to the bullet before this one.
            if (s.WaveManager.CurrentWave >= 9 && !playerDied && s.Timer.TimeSince(lastShoot) > 10000)
            {
                AwardManager.Instance.UnlockAward(Stage.Player.Owner, GameAwards.ZenAtWar);
                // le tocó
            }
            lastShoot = s.Timer.TotalTime;

            StatsManager.Instance.IncStatProgress(Stage.Player.Owner, GameStats.ShotsFired, 1);
            AwardManager.Instance.IncAwardProgress(Stage.Player.Owner, GameAwards.BulletHell, 1);
        }

        /// <summary>
        /// Only non-sibling deaths count. Weapon is tested before Piece, so a Weapon never reaches
        /// the Piece branch and its attachments are not walked. Both branches scale the base score
        /// by 1 + Score_LevelFactor * current wave, truncated by the int cast; for example, a base
        /// of 100 with a factor of 0.2 on wave 3 gives (int)(100 * 1.6) = 160.
        /// </summary>
        void Core_OnChildDeath(Attachable piece, bool isSibling)
        {
            if (!isSibling)
            {
                piecesDestroyed = true;

                if (piece is Weapon)
                {
                    // Turret destroyed... puntos!
                    switch (((Weapon)piece).Type)
                    {
                        case Weapon.WeaponType.Ballistic:
                            StatsManager.Instance.IncStatProgress(Stage.Player.Owner, GameStats.BallisticKills, 1); break;
                        case Weapon.WeaponType.Beam:
                            StatsManager.Instance.IncStatProgress(Stage.Player.Owner, GameStats.BeamKills, 1); break;
                        case Weapon.WeaponType.Cannon:
                            StatsManager.Instance.IncStatProgress(Stage.Player.Owner, GameStats.CannonKills, 1); break;
                        case Weapon.WeaponType.Missile:
                            StatsManager.Instance.IncStatProgress(Stage.Player.Owner, GameStats.MissileKills, 1); break;
                        case Weapon.WeaponType.Needle:
                            StatsManager.Instance.IncStatProgress(Stage.Player.Owner, GameStats.NeedleKills, 1); break;
                        case Weapon.WeaponType.Smash:
                            StatsManager.Instance.IncStatProgress(Stage.Player.Owner, GameStats.SmashKills, 1); break;
                        case Weapon.WeaponType.Vulcan:
                            StatsManager.Instance.IncStatProgress(Stage.Player.Owner, GameStats.VulcanKills, 1); break;
                    }

                    AwardManager.Instance.IncAwardProgress(Stage.Player.Owner, GameAwards.TurretHell, 1);
                    addScore((int)(GameGlobals.Score_WeaponDestroy * (1 + GameGlobals.Score_LevelFactor * Stage.WaveManager.CurrentWave)));
                }
                else if (piece is Piece)
                {
                    // Pieza destruida... puntos, y piezas hijas inclusive, sin premio!
                    addScore((int)(GameGlobals.Score_PieceDestroy * (1 + GameGlobals.Score_LevelFactor * Stage.WaveManager.CurrentWave)));
                    StatsManager.Instance.IncStatProgress(Stage.Player.Owner, GameStats.PiecesDestroyed, 1);

                    // También hay que anotar, puerco
                    foreach (AttachmentPoint att in ((Piece)piece).Attachments)
                    {
                        // Child items that are still alive are credited recursively, so destroying
                        // a piece also scores everything hanging from it; the IsAlive test leaves
                        // dead items out.
                        if (att.AttachedItem != null && att.AttachedItem.IsAlive)
                            Core_OnChildDeath(att.AttachedItem, false);
                    }
                }
            }
        }

        void OnDeath(Player player, Player.DeathReason reason)
        {
           // BadLuck unlocks for a death after the wave has ended. Deaths whose reason is outside
           // the switch add only to TotalDeaths.
           if (Stage.StageState == StageState.WaveEnded)
            {
                // BadLuck: morir tras terminar el nivel
                AwardManager.Instance.UnlockAward(player.Owner, GameAwards.BadLuck);
            }

            playerDied = true;
            StatsManager.Instance.IncStatProgress(Stage.Player.Owner, GameStats.TotalDeaths, 1);
            
            switch (reason)
            {
                case Player.DeathReason.Ballistic: StatsManager.Instance.IncStatProgress(Stage.Player.Owner, GameStats.BallisticDeaths, 1); break;
                case Player.DeathReason.Beam: StatsManager.Instance.IncStatProgress(Stage.Player.Owner, GameStats.BeamDeaths, 1); break;
                case Player.DeathReason.Cannon: StatsManager.Instance.IncStatProgress(Stage.Player.Owner, GameStats.CannonDeaths, 1); break;
                case Player.DeathReason.Collision: StatsManager.Instance.IncStatProgress(Stage.Player.Owner, GameStats.Crashes, 1); break;
                case Player.DeathReason.Missile: StatsManager.Instance.IncStatProgress(Stage.Player.Owner, GameStats.MissileDeaths, 1); break;
                case Player.DeathReason.Needle: StatsManager.Instance.IncStatProgress(Stage.Player.Owner, GameStats.NeedleDeaths, 1); break;
                case Player.DeathReason.Smash: StatsManager.Instance.IncStatProgress(Stage.Player.Owner, GameStats.SmashDeaths, 1); break;
                case Player.DeathReason.Vulcan: StatsManager.Instance.IncStatProgress(Stage.Player.Owner, GameStats.VulcanDeaths, 1); break;

            }

            deathCount++;

            // The test is for equality, so DeathBeforeDishonor is requested once, on the death
            // that brings the round's count to 20.
            if (deathCount == 20)
            {
                AwardManager.Instance.UnlockAward(player.Owner, GameAwards.DeathBeforeDishonor);
            }
        }

        /// <summary>
        /// Runs at each wave start and clears the per-wave flags, so the flawless bonus, Bushido
        /// and ZenAtWar are judged per wave.
        /// </summary>
        void stage_OnWaveStarted(Stage s, int wave)
        {
            piecesDestroyed = false;
            playerDied = false;
        }

        /// <summary>
        /// On timeout the wave's elapsed time still goes into PlayTime, but no wave score is added
        /// and the stage is finished.
        /// </summary>
        void OnTimeOut(int wave)
        {
            // Paso del tiempo del nivel actual
            int levelTime = (int)Stage.Timer.TimeSince(Stage.WaveStartTime);
            // Integrar sobre el juego

            StatsManager.Instance.IncStatProgress(Stage.Player.Owner, GameStats.PlayTime, (uint)levelTime);
            FinishStage();
        }

        /// <summary>
        /// Scores a cleared wave. Par time grows with the wave number, time saved under par earns
        /// timeScore, a wave without a death earns the flawless bonus, and the boss bonus is always
        /// added; the sum is then multiplied by scoreFactor. This handler does not finish the
        /// stage.
        /// </summary>
        void OnWaveEnded(Stage stage, int wave)
        {
            // Paso del tiempo del nivel actual
            int levelTime = (int)Stage.Timer.TimeSince(Stage.WaveStartTime);

            // Handling puntuación
            int parTime = (int)(GameGlobals.Score_ParTime * (1 + GameGlobals.Score_LevelTimeFactor * wave)); // 30 segundos x oleada modificados por dificultad
            int timeScore = 0;

            if (levelTime < parTime)
            {
                // Only time under par scores, and the difference is scaled by 0.001 first. For
                // example, a par of 40000 and a wave of 25000 gives 15 * Score_TimeScore,
                // truncated to int.
                timeScore = (int)((parTime - levelTime) * 0.001f * GameGlobals.Score_TimeScore); //1.5 pptos x cada segundo ahorrado
            }

            int flawlessScore = 0; // Si no me han matado en esta vida, satisfechísimo
            
            if (!playerDied)
            {
                flawlessScore = GameGlobals.Score_FlawlessExtraScore;
            }

            int waveEndScore = GameGlobals.Score_BossDestroy;

            float scoreFactor = 1 + wave * GameGlobals.Score_LevelFactor; // Puntuación x20% más por cada boss machacado u.u
            
            // For example, parts summing to 1000 with a scoreFactor of 1.4 add 1400; the fraction
            // is dropped once, after the multiplication.
            int totalScore = (int)((flawlessScore + timeScore + waveEndScore) * scoreFactor);
            addScore(totalScore);

            StatsManager.Instance.IncStatProgress(Stage.Player.Owner, GameStats.BossesDestroyed, 1);
            StatsManager.Instance.IncStatProgress(Stage.Player.Owner, GameStats.PlayTime, (uint)levelTime);

            if (wave == 4)
            {
                AwardManager.Instance.UnlockAward(Stage.Player.Owner, GameAwards.Aleste);
            }

            if (wave == 9)
            {
                AwardManager.Instance.UnlockAward(Stage.Player.Owner, GameAwards.Genki);
            }

            if (wave == 14)
            {
                AwardManager.Instance.UnlockAward(Stage.Player.Owner, GameAwards.ForeverWarned);
            }

            AwardManager.Instance.IncAwardProgress(Stage.Player.Owner, GameAwards.MyOtherBossIsAColossus, 1);
            AwardManager.Instance.IncAwardProgress(Stage.Player.Owner, GameAwards.Dormin, 1);

            // The event is raised last, after score and stats have already been applied.
            if (OnWaveEnd != null)
            {
                OnWaveEnd(wave, levelTime, parTime, timeScore, flawlessScore, waveEndScore, scoreFactor, totalScore);
            }
        }

        public override void Update()
        {
            base.Update();

            // Created starts the game on the first update after loading. While Playing,
            // lastNoShoot follows every frame without fire, so BulletHell2 is requested on each
            // frame once fire has been held for 300000 timer units without a break.
            switch (Stage.StageState)
            {
                case StageState.Created:
                    Stage.StartGame();
                    break;
                case StageState.Playing:

                    if (Stage.Player.IsShooting)
                    {
                        if (Stage.Timer.TimeSince(lastNoShoot) >= 300000)
                        {
                            AwardManager.Instance.UnlockAward(Stage.Player.Owner, GameAwards.BulletHell2);
                        }                    
                    }
                    else
                    lastNoShoot = Stage.Timer.TotalTime;
                    break;
            }
        }

        /// <summary>
        /// This is the single entry point for points, so every gain also feeds Nirvana progress,
        /// cast to uint. HighScore is checked against the running total, with a threshold of
        /// 5000000.
        /// </summary>
        private void addScore(long score)
        {
            scores.AddScore(score);
            
            AwardManager.Instance.IncAwardProgress(Stage.Player.Owner, GameAwards.Nirvana, (uint)score);
            if (scores.Score >= 5000000)
            {
                AwardManager.Instance.UnlockAward(Stage.Player.Owner, GameAwards.HighScore);
            }
        }

        /// <summary>
        /// Stage.FinishStage runs first and base.FinishStage last. The solo block records the level
        /// reached as CurrentWave + 1. Everything else in the block, including the TotalScore stat,
        /// runs only when the round scored above 0.
        /// </summary>
        public override void FinishStage() 
        {
            Stage.FinishStage();

            if (persistentData.Config.GameMode == GameMode.ArcadeSolo)
            {
                SoloGameConfig c = persistentData.Config as SoloGameConfig;
                StatsManager.Instance.SetStatProgress(c.PlayerIndex, GameStats.MaxLevel, (uint)Stage.WaveManager.CurrentWave + 1);

                // Servicio de puntuaciones y cálculo de medallitas
                if (scores.Score > 0)
                {
                    GameP2PScoreManager.Instance.SetNewScore(c.PlayerIndex, scores.Score, (uint)Stage.WaveManager.CurrentWave + 1);
                
                StatsManager.Instance.IncStatProgress(c.PlayerIndex, GameStats.TotalScore, (uint)scores.Score);

                uint position = 0;
                Highscore firstScore;
                // BestEntry fills position by ref. Elite needs more than 20 aggregate entries and
                // a position within the top 5 percent, using integer division: with 60 entries,
                // position 3 gives 300 / 60 = 5 and qualifies, while position 4 gives 6 and does
                // not.
                if ((firstScore = GameP2PScoreManager.Instance.BestEntry(c.PlayerIndex, ref position)) != null)
                {
                    int size = GameP2PScoreManager.Instance.AggregateHighscores.Count;
                    if (size > 20)
                    {
                        if ((position * 100) / size <= 5)
                        {
                            AwardManager.Instance.UnlockAward(c.PlayerIndex, GameAwards.Elite);
                        }
                    }
                }

                
                List<GameHighscore> highs = new List<GameHighscore>();
                int friendCount = GameP2PScoreManager.Instance.GetFriendHighScores(highs, c.PlayerIndex);

                // WorldsWorstFriend needs at least 5 friend scores and the first entry in highs to
                // carry this player's name.
                if (friendCount >= 5 && highs[0].Gamer == Quasar.GameUtils.Player.Player.GetPlayerName(c.PlayerIndex))
                {
                    AwardManager.Instance.UnlockAward(c.PlayerIndex, GameAwards.WorldsWorstFriend);                
                }
                }
            }


            base.FinishStage();
        }
    }
}

/*
 * Exercises a solo arcade game end to end through the shared GameDriver, which steps the real game
 * in 16 ms frames and feeds it held or pressed keys. Each test starts a game with
 * PlayTests.StartSoloGame, often waits for the boss to fight and strips its weapons, then acts on
 * the stage directly or through keys. It then checks the stage, boss, wave timer, score, stats,
 * awards and high score table. The driver and the stats, award and score managers are shared by
 * every test in the process, so counters are read first and checked as differences. Parts walks
 * the boss's attachment tree, and most boss checks count or filter what it yields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using InfinityDanger.Logic;
using InfinityDanger.Logic.Boss;
using InfinityDanger.Logic.Mode.Arcade;
using InfinityDanger.Scores;
using InfinityDanger.Sections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Quasar.GameUtils.Awards;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GameUtils.Stats;
using Xunit;
using Profile = Quasar.GameUtils.Player.Player;

namespace InfinityDanger.Tests
{
    /// <summary>
    /// The rules a solo arcade game rests on: controls, wave end and its score, time out and the
    /// results, deaths and respawn, and the physics contacts and ray casts behind hits.
    /// </summary>
    public class ArcadeTests
    {
        /// <summary>
        /// One game instance serves the whole process; the state a test leaves is where the next
        /// test starts, unless that test resets it.
        /// </summary>
        readonly GameDriver driver = GameDriver.Instance;

        /// <summary>
        /// Walks the tree depth first: each attached item is yielded before the items hanging from
        /// it, and the piece passed in is not yielded itself. For a core whose corner carries a
        /// weapon, the result is the corner, then the weapon.
        /// </summary>
        static IEnumerable<Attachable> Parts(Piece piece)
        {
            foreach (AttachmentPoint point in piece.Attachments)
            {
                // Empty attachment points are skipped, so a piece with nothing attached yields
                // nothing.
                if (point.AttachedItem == null)
                {
                    continue;
                }
                yield return point.AttachedItem;
                // Only pieces are descended into; any other attachable, such as a weapon, ends its
                // branch.
                if (point.AttachedItem is Piece child)
                {
                    foreach (Attachable part in Parts(child))
                    {
                        yield return part;
                    }
                }
            }
        }

        /// <summary>Starts a game and waits for the boss of the first wave to fight.</summary>
        Stage StartFighting()
        {
            Stage stage = PlayTests.StartSoloGame(driver);
            // The boss does not fight at once; this fails the test if it is not fighting within
            // 400 frames.
            driver.StepUntil(() => stage.Boss.State == Boss.BossState.Fighting, 400);
            return stage;
        }

        /// <summary>Destroys every weapon on the boss, so that nothing shoots at the player.</summary>
        static void Disarm(Stage stage)
        {
            // The weapons are gathered into a list before any of them dies, so each Die runs only
            // after the walk over the attachment points has finished.
            foreach (Weapon weapon in Parts(stage.Boss.Core).OfType<Weapon>().ToList())
            {
                weapon.Die(true);
            }
        }

        [Fact]
        public void SticksMoveAndAimAndTriggersWidenAndNarrowTheShot()
        {
            Stage stage = PlayTests.StartSoloGame(driver);
            // One step first, so the start position is read after the player is in place.
            driver.Step();
            Vector2 start = stage.Player.Position;
            int shots = 0;
            // Every player bullet raises this event, so shots counts bullets, not frames.
            stage.OnPlayerBulletSpawn += (s, bullet) => shots++;

            // D moves, Left aims and E widens the shot, all at once: after 30 frames the player is
            // over 100 units to the right at the same height, aims along -X, has fired more than
            // 100 bullets, and the aperture is 1.2.
            driver.Hold(Keys.D, Keys.Left, Keys.E);
            driver.Step(30);
            Assert.True(stage.Player.Position.X > start.X + 100);
            Assert.Equal(start.Y, stage.Player.Position.Y, 2);
            Assert.Equal(-Vector2.UnitX, stage.Player.ShootDirection);
            Assert.True(shots > 100);
            Assert.Equal(1.2f, stage.Player.ShootAperture);

            // Holding Q instead narrows the aperture to 0.25; once no key is held the player stops
            // shooting.
            driver.Hold(Keys.Q);
            driver.Step(30);
            driver.Release();
            Assert.Equal(0.25f, stage.Player.ShootAperture);
            Assert.False(stage.Player.IsShooting);
        }

        [Fact]
        public void DestroyedBossEndsTheWaveWithItsScoreThenEvolvesForTheNext()
        {
            Stage stage = StartFighting();
            ArcadeGameData data = (ArcadeGameData)GameManager.CurrentGame;
            // Collects every OnWaveEnd call with its wave index, time taken, par, time score,
            // flawless bonus, wave score, factor and total; the factor is not checked.
            var ends = new List<(int wave, int time, int par, int timeScore, int flawless, int waveScore, float factor, int total)>();
            data.OnWaveEnd += (w, t, p, ts, f, ws, sf, tot) => ends.Add((w, t, p, ts, f, ws, sf, tot));
            // Counted before the kill, since the kill destroys these parts, and their counts set
            // the score and time bonus checked below.
            int pieces = Parts(stage.Boss.Core).OfType<Piece>().Count();
            int weapons = Parts(stage.Boss.Core).OfType<Weapon>().Count();
            long score = data.Score.Score;
            int remaining = stage.WaveManager.RemainingTime;
            uint bosses = StatsManager.Instance.GetStatProgress(PlayerIndex.One, GameStats.BossesDestroyed);

            // A million damage on the core kills the boss in one call, and the wave has ended when
            // the call returns, without a frame step.
            stage.Boss.Core.Damage(1000000);

            Assert.False(stage.Boss.IsAlive);
            Assert.Equal(StageState.WaveEnded, stage.StageState);
            var end = Assert.Single(ends);
            Assert.Equal(0, end.wave);
            Assert.Equal(stage.Timer.TimeSince(stage.WaveStartTime), end.time);
            Assert.Equal(30000, end.par);
            // Time under the 30000 par scores 1.5 per unit: a wave won after 12000 gives (30000 -
            // 12000) * 0.001 * 1500 = 27000.
            Assert.Equal((int)((end.par - end.time) * 0.001f * 1500), end.timeScore);
            Assert.Equal(25000, end.flawless);
            Assert.Equal(50000, end.waveScore);
            Assert.Equal(end.flawless + end.timeScore + end.waveScore, end.total);
            // The pieces and weapons still on the boss score as destroyed and give time.
            Assert.Equal(score + end.total + pieces * 2000 + weapons * 1000, data.Score.Score);
            // With 4 pieces and 3 weapons left on the boss, the score rises by the total plus 8000
            // + 3000, and the wave time by 4000.
            Assert.Equal(remaining + pieces * 1000, stage.WaveManager.RemainingTime);
            Assert.Equal(bosses + 1, StatsManager.Instance.GetStatProgress(PlayerIndex.One, GameStats.BossesDestroyed));
            Assert.True(AwardManager.Instance.IsUnlocked(PlayerIndex.One, GameAwards.Bushido));

            remaining = stage.WaveManager.RemainingTime;
            // The wave-end countdown is checked from both sides: two steps short of
            // WAVE_END_COUNTDOWN / 35 steps the wave is still ended, and the next wave starts
            // within ten more steps.
            driver.Step((int)(Stage.WAVE_END_COUNTDOWN / 35) - 2);
            Assert.Equal(StageState.WaveEnded, stage.StageState);
            driver.StepUntil(() => stage.StageState == StageState.WaveStarting, 10);
            Assert.Equal(1, stage.WaveManager.CurrentWave);
            // The next wave adds 20000 to the time left.
            Assert.Equal(remaining + 20000, stage.WaveManager.RemainingTime);
            // The evolved boss has mobility level 1, more pieces than before and no fewer weapons.
            Assert.Equal(1, stage.Boss.MobilityLevel);
            Assert.True(Parts(stage.Boss.Core).OfType<Piece>().Count() > pieces);
            Assert.True(Parts(stage.Boss.Core).OfType<Weapon>().Count() >= weapons);

            // Once play resumes, the boss is appearing again with a core at 25000 health and every
            // part alive, and the wave-end event has not fired a second time.
            driver.StepUntil(() => stage.StageState == StageState.Playing, 200);
            Assert.Equal(Boss.BossState.Appearing, stage.Boss.State);
            Assert.Equal(25000, stage.Boss.Core.Health);
            Assert.All(Parts(stage.Boss.Core), part => Assert.True(part.IsAlive));
            Assert.Single(ends);
        }

        /// <summary>
        /// Kills the player (once alive again) until the wave timer is down to the given time, or
        /// until the game ends; returns the number of deaths.
        /// </summary>
        static int DieDownTo(GameDriver driver, Stage stage, int remaining)
        {
            // Each pass waits up to 40 frames for a respawn, then kills the player by Vulcan. The
            // loop stops once the game finishes or the timer is at or below the target, so each
            // death has to take time off, or the 20-death limit fails the test.
            int deaths = 0;
            while (!stage.IsFinished && stage.WaveManager.RemainingTime > remaining)
            {
                driver.StepUntil(() => stage.Player.IsAlive, 40);
                Assert.True(stage.Player.Die(true, Player.DeathReason.Vulcan));
                deaths++;
                Assert.True(deaths <= 20, "the deaths never ran the time down");
            }
            return deaths;
        }

        [Fact]
        public void TimeOutFinishesTheGameWithItsScoreThenRetryStartsANewRoundAndBackLeaves()
        {
            Stage stage = StartFighting();
            ArcadeGameData data = (ArcadeGameData)GameManager.CurrentGame;
            bool finished = false;
            stage.OnGameFinished += s => finished = true;
            // Disarming scores 1000 per weapon, and the score must be exactly that, so it held
            // nothing before.
            int weapons = Parts(stage.Boss.Core).OfType<Weapon>().Count();
            Disarm(stage);
            long score = data.Score.Score;
            Assert.Equal(weapons * 1000, score);
            // Stats and a copy of the table are taken now; the end of the game is checked against
            // them.
            uint totalScore = StatsManager.Instance.GetStatProgress(PlayerIndex.One, GameStats.TotalScore);
            var scores = GameP2PScoreManager.Instance.Highscores.ToList();
            uint totalDeaths = StatsManager.Instance.GetStatProgress(PlayerIndex.One, GameStats.TotalDeaths);

            var reasons = new List<Player.DeathReason>();
            stage.Player.OnDeath += (p, reason) => reasons.Add(reason);

            // Deaths take the time down to its last seconds, which then run out while the player
            // keeps to the corner of the arena farthest from the boss.
            int deaths = DieDownTo(driver, stage, 12000);
            Assert.False(finished);
            // The loop allows 12000 / 35 + 20 = 362 steps and stops early once the game finishes.
            for (int i = 0; i < 12000 / 35 + 20 && !stage.IsFinished; i++)
            {
                Vector2 boss = stage.Boss.Core.Body.Position;
                // Each step puts the player in the corner opposite the boss: a boss at (100, -50)
                // sends the player to (-620, 340).
                stage.Player.SetPosition(new Vector2(boss.X > 0 ? -620 : 620, boss.Y > 0 ? -340 : 340));
                driver.Step();
            }

            Assert.True(finished);
            Assert.True(data.IsFinished);
            Assert.Equal(0, stage.WaveManager.RemainingTime);
            // The time out is reported as the last death, and it counts in DeathCount and
            // TotalDeaths along with the deaths above.
            Assert.Equal(Player.DeathReason.TimeOut, reasons.Last());
            Assert.Equal(deaths + 1, data.DeathCount);
            Assert.Equal(totalDeaths + (uint)deaths + 1, StatsManager.Instance.GetStatProgress(PlayerIndex.One, GameStats.TotalDeaths));
            // TotalScore rises by exactly this game's score, and the new table entry holds the
            // player's name, that score and level 1, the first wave.
            Assert.Equal(totalScore + (uint)score, StatsManager.Instance.GetStatProgress(PlayerIndex.One, GameStats.TotalScore));
            Assert.True(StatsManager.Instance.GetStatProgress(PlayerIndex.One, GameStats.MaxLevel) >= 1);
            string name = Profile.GetPlayerName(PlayerIndex.One);
            GameHighscore made = HighScoresTests.NewEntry(scores);
            Assert.Equal((name, score, 1u), (made.Gamer, made.Score, made.MaxLevel));

            // The results take no answer for their first three seconds.
            driver.Step(2);
            // Enter two frames into the results is ignored: the same stage is still current.
            driver.Press(Keys.Enter);
            driver.Step(2);
            Assert.Same(stage, GameManager.CurrentGame.Stage);
            // After 3000 / 16 = 187 more frames Enter is taken, and the game goes through loading
            // to a new stage.
            driver.Step(3000 / GameDriver.Frame);
            driver.Press(Keys.Enter);
            driver.StepUntil(() => driver.Section is LoadingSection, 20);
            driver.StepUntil(() => driver.Section is StageSection, 300);

            ArcadeGameData round = (ArcadeGameData)GameManager.CurrentGame;
            Stage retry = round.Stage;
            // A retry brings new game data and a new stage, not the old ones reset, with score and
            // deaths at zero.
            Assert.NotSame(data, round);
            Assert.NotSame(stage, retry);
            Assert.Equal(0, round.Score.Score);
            Assert.Equal(0, round.DeathCount);
            // Saving, held while the stage ran, has written the new high score.
            Assert.Contains(name + ";" + made.When.Ticks + ";", File.ReadAllText(Path.Combine(driver.SaveFolder, "highscores.txt")));
            // After one step the new round has its full 150000 on the timer.
            driver.Step();
            Assert.Equal(150000, retry.WaveManager.RemainingTime);

            // A death with no more than 10 s left ends the game too. This round has no score, so
            // it leaves no high score; back from its results leaves the game.
            int entries = GameP2PScoreManager.Instance.Highscores.Count;
            // A target of 0 makes the loop run until the game finishes.
            DieDownTo(driver, retry, 0);
            Assert.True(retry.IsFinished);
            Assert.Equal(0, retry.WaveManager.RemainingTime);
            Assert.Equal(entries, GameP2PScoreManager.Instance.Highscores.Count);
            // 3000 / 16 + 2 = 189 frames get past the results' wait, so Escape is taken.
            driver.Step(3000 / GameDriver.Frame + 2);
            driver.Press(Keys.Escape);
            driver.StepUntil(() => driver.Section is MainMenuSection, 20);
        }

        [Fact]
        public void CrashingIntoThePieceKillsCostsTimeAndRespawnsShielded()
        {
            Stage stage = StartFighting();
            Disarm(stage);
            ArcadeGameData data = (ArcadeGameData)GameManager.CurrentGame;
            Player player = stage.Player;
            var reasons = new List<Player.DeathReason>();
            long deathTime = 0;
            player.OnDeath += (p, reason) => { reasons.Add(reason); deathTime = stage.Timer.TotalTime; };
            uint crashes = StatsManager.Instance.GetStatProgress(PlayerIndex.One, GameStats.Crashes);

            // Holding W flies the player into the boss; the loop stops at the death or after 60
            // frames.
            driver.Hold(Keys.W);
            int remaining = stage.WaveManager.RemainingTime;
            for (int i = 0; i < 60 && player.IsAlive; i++)
            {
                // Read before each step, so after the loop this holds the time left before the
                // fatal step.
                remaining = stage.WaveManager.RemainingTime;
                driver.Step();
            }
            driver.Release();

            Assert.Equal(new[] { Player.DeathReason.Collision }, reasons);
            // The crash costs 10000 on top of the fatal step's own time: with 140000 before and a
            // step of 35, 129965 remains.
            Assert.Equal(remaining - 10000 - stage.Timer.LastInterval, stage.WaveManager.RemainingTime);
            Assert.Equal(1, data.DeathCount);
            Assert.Equal(crashes + 1, StatsManager.Instance.GetStatProgress(PlayerIndex.One, GameStats.Crashes));

            driver.StepUntil(() => player.IsAlive, 40);
            // The respawn comes at least 500 after the death and at most 35 later than that.
            Assert.InRange(stage.Timer.TotalTime - deathTime, 500, 500 + 35);
            Assert.Equal(GameGlobals.PlayerRespawnPosition, player.Position);
            Assert.True(player.IsShielded);

            // Shielded, the player goes into the core and stays there past the shield: the
            // contact began harmless and holds until the two part.
            Piece core = stage.Boss.Core;
            while (player.IsShielded)
            {
                player.SetPosition(core.Body.Position);
                driver.Step();
            }
            // Ten more steps inside the core after the shield is gone, and the player still lives.
            for (int i = 0; i < 10; i++)
            {
                player.SetPosition(core.Body.Position);
                driver.Step();
            }
            Assert.True(player.IsAlive);

            // Two steps apart end the contact; coming back in unshielded starts a new contact,
            // which kills at once.
            player.SetPosition(GameGlobals.PlayerRespawnPosition);
            driver.Step(2);
            player.SetPosition(core.Body.Position);
            driver.Step();
            Assert.False(player.IsAlive);
            Assert.Equal(Player.DeathReason.Collision, reasons.Last());
        }

        [Fact]
        public void ABulletStopsAtALivePieceButGoesThroughADeadOneAndThroughMissiles()
        {
            Stage stage = StartFighting();
            Disarm(stage);
            // The missiles come from a weapon on this corner, so they start beside the piece the
            // bullet is aimed at.
            Piece corner = stage.Boss.Core.RearRightCorner;
            Weapon weapon = Parts(corner).OfType<Weapon>().First();
            var missiles = new List<Missile>();
            var hits = new List<Attachable>();
            var shotDown = new List<Missile>();
            stage.OnMissileSpawn += (s, m) => missiles.Add(m);
            stage.OnPlayerBulletHit += (s, bullet, attachable) => hits.Add(attachable);
            stage.OnPlayerBulletHitMissile += (s, bullet, m) => shotDown.Add(m);
            stage.PerformShootMissile(weapon);
            stage.PerformShootMissile(weapon);

            // One bullet step (35 units) from just below the corner's lower edge up into it, with
            // both missiles lying over each other inside the corner just past that edge.
            void ShootUpIntoCorner()
            {
                // up is the body's local +Y turned by its rotation: at rotation 0 it is (0, 1), so
                // the player is placed 33.25 below the centre and the missiles 3 above it.
                float angle = corner.Body.Rotation;
                Vector2 up = new Vector2(-(float)Math.Sin(angle), (float)Math.Cos(angle));
                Vector2 centre = corner.Body.Position;
                stage.Player.SetPosition(centre - up * (27 + 6.25f));
                stage.PerformShoot(up);
                // The player is moved away once the bullet is out, so it is clear of the boss
                // during the step.
                stage.Player.SetPosition(GameGlobals.PlayerRespawnPosition);
                foreach (Missile missile in missiles)
                {
                    missile.SetPosition(centre + up * 3);
                }
                driver.Step();
            }

            // With the corner alive, the bullet hits only the corner, damages it and reaches
            // neither missile.
            ShootUpIntoCorner();
            Assert.Equal(new Attachable[] { corner }, hits);
            Assert.True(corner.Health < corner.MaxHealth);
            Assert.Empty(shotDown);

            // With the corner dead, the same shot hits no part and downs both missiles; they are
            // sorted by Id because their order is not checked.
            corner.Die(true);
            hits.Clear();
            ShootUpIntoCorner();
            Assert.Empty(hits);
            Assert.Equal(missiles.OrderBy(m => m.Id), shotDown.OrderBy(m => m.Id));
        }

        [Fact]
        public void ABeamTurretCountsAsActiveOnlyFromItsWarmUpToTheEndOfItsBurst()
        {
            Stage stage = StartFighting();
            Disarm(stage);
            // A new beam weapon is put on the corner's first attachment point, and Reset is called
            // once it is attached.
            Weapon beam = new Weapon(stage, Weapon.WeaponType.Beam, false, false);
            stage.Boss.Core.RearRightCorner.Attachments[0].Attach(beam);
            beam.Reset();

            // A beam turret waits 0.8 to 2 times 12 s before its first burst.
            driver.StepUntil(() => beam.IsShooting, 24000 / GameDriver.Frame + 2);
            // Shooting begins with a warm-up in which the beam is not active; it turns active
            // within 1000 / 16 + 2 = 64 frames and is inactive again once the burst ends.
            Assert.False(beam.IsBeamActive);
            driver.StepUntil(() => beam.IsBeamActive, 1000 / GameDriver.Frame + 2);
            driver.StepUntil(() => !beam.IsShooting, 40);
            Assert.False(beam.IsBeamActive);
        }

        [Fact]
        public void AReleasedMissileNeitherTouchesThePlayerNorStopsBulletsButAFiredOneKills()
        {
            Stage stage = PlayTests.StartSoloGame(driver);
            // The checks run while the wave is starting, before the boss fights.
            driver.StepUntil(() => stage.StageState == StageState.WaveStarting, 10);
            Player player = stage.Player;
            Weapon weapon = Parts(stage.Boss.Core).OfType<Weapon>().First();
            Missile missile = null;
            var shotDown = new List<Missile>();
            var reasons = new List<Player.DeathReason>();
            // Keeps the last missile spawned, which is the one each PerformShootMissile below
            // fires.
            stage.OnMissileSpawn += (s, m) => missile = m;
            stage.OnPlayerBulletHitMissile += (s, bullet, m) => shotDown.Add(m);
            player.OnDeath += (p, reason) => reasons.Add(reason);

            // A released missile's body is disabled: it neither touches the player nor stops bullets.
            stage.PerformShootMissile(weapon);
            stage.RemoveMissile(missile);
            driver.Step();
            // After RemoveMissile and one step, the missile reports Released, and the player can
            // sit on its position for five steps unharmed.
            Assert.True(missile.Released);
            Vector2 wreck = missile.Position;
            player.SetPosition(wreck);
            driver.Step(5);
            Assert.True(player.IsAlive);
            // A bullet fired upward from 100 below that position passes through it without downing
            // the missile.
            player.SetPosition(wreck - new Vector2(0, 100));
            stage.PerformShoot(Vector2.UnitY);
            driver.Step(5);
            Assert.Empty(shotDown);

            // Fired again from the pool, it is enabled and kills the player it reaches.
            stage.PerformShootMissile(weapon);
            // The same missile object is fired again and is no longer released.
            Assert.False(missile.Released);
            // Placed 150 ahead along the missile's direction, the player is reached within 20
            // steps; that death leaves the stage state unchanged.
            player.SetPosition(missile.Position + missile.Direction * 150);
            driver.StepUntil(() => !player.IsAlive, 20);
            Assert.Equal(new[] { Player.DeathReason.Missile }, reasons);
            Assert.Equal(StageState.WaveStarting, stage.StageState);
        }
    }
}

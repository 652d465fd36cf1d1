/*
 * Checks the game's high score table, GameP2PScoreManager, in memory, on disk and on screen. A
 * finished game's entry enters the table at once but reaches highscores.txt only after the game
 * returns to the main menu. A fresh table reads saved lines back and keeps only some of them. The
 * table ranks entries and finds the player's best and position, and the high scores screen pages
 * its lists, jumps to the player and warns once. FreshTable gives a table loaded from a file, as
 * at a new start, and NewEntry finds what a game added to the shared table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using InfinityDanger.Logic;
using InfinityDanger.Logic.Mode.Arcade;
using InfinityDanger.Scores;
using InfinityDanger.Sections;
using InfinityDanger.Template.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Quasar.GameUtils.Awards;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GameUtils.Scores;
using Quasar.GameUtils.Storage;
using Quasar.GUI.Controls.GroupControls;
using Xunit;
using QuasarPlayer = Quasar.GameUtils.Player.Player;

namespace InfinityDanger.Tests
{
    public class HighScoresTests
    {
        readonly GameDriver driver = GameDriver.Instance;

        /// <summary>A new table of the game's kind: it loads its file as the game's table does at a start.</summary>
        class FreshTable : GameP2PScoreManager
        {
            /// <summary>
            /// The base is built with null and, when no file is given, keeps its own file name, the
            /// one the game's table loads.
            /// </summary>
            public FreshTable(string file = null) : base(null)
            {
                if (file != null)
                {
                    fileName = file;
                }
            }
        }

        /// <summary>The one entry of the game's table that is not in <paramref name="before"/>, a copy taken earlier.</summary>
        internal static GameHighscore NewEntry(List<SimpleHighscore> before)
        {
            // Entries are compared by reference, so an entry equal in value to an old one still
            // counts as new; Assert.Single fails unless exactly one is new.
            return (GameHighscore)Assert.Single(GameP2PScoreManager.Instance.Highscores, h => !before.Contains(h, ReferenceEqualityComparer.Instance));
        }

        [Fact]
        public void FinishedGameScoreIsSavedAfterTheStageAndLoadedByTheNextStart()
        {
            Stage stage = PlayTests.StartSoloGame(driver);
            ArcadeGameData data = (ArcadeGameData)GameManager.CurrentGame;
            string file = Path.Combine(driver.SaveFolder, "highscores.txt");
            // null stands for no file yet, so the check below also covers a file that must not
            // appear.
            string before = File.Exists(file) ? File.ReadAllText(file) : null;
            var entries = GameP2PScoreManager.Instance.Highscores.ToList();

            driver.Hold(Keys.Up);
            // Holds Up until the score rises, for up to 4000 frames, then waits up to 6000 frames
            // for the stage to finish on its own.
            driver.StepUntil(() => data.Score.Score > 0, 4000);
            driver.Release();
            driver.StepUntil(() => stage.StageState == StageState.Finished, 6000);
            string name = QuasarPlayer.GetPlayerName(PlayerIndex.One);
            GameHighscore made = NewEntry(entries);
            // MaxLevel is CurrentLevel + 1: a game ended in its first level records 1.
            Assert.Equal((name, data.Score.Score, (uint)data.CurrentLevel + 1), (made.Gamer, made.Score, made.MaxLevel));
            Assert.Contains(made, GameP2PScoreManager.Instance.LocalAggregateHighscores);
            Assert.False(StorageManager.Instance.SaveEnabled);
            Assert.Equal(before, File.Exists(file) ? File.ReadAllText(file) : null);

            // 200 frames, 3200 of game time, pass the results' wait before Escape.
            driver.Step(200);
            driver.Press(Keys.Escape);
            driver.StepUntil(() => driver.Section is MainMenuSection, 100);
            Assert.True(StorageManager.Instance.SaveEnabled);
            // A fresh table loads the file and must hold exactly one entry with this name, score
            // and time.
            GameHighscore loaded = new FreshTable().LocalAggregateHighscores.Cast<GameHighscore>()
                .Single(h => h.Gamer == name && h.Score == made.Score && h.When.Ticks == made.When.Ticks);
            Assert.Equal(made.MaxLevel, loaded.MaxLevel);
        }

        [Fact]
        public void ScoreSavedByAnEarlierStartIsKeptAndATamperedLineIsDropped()
        {
            // The encoded line is name;ticks;score;max level, followed by a last field, and Encode
            // must produce exactly this string.
            const string alice = "Alice;638000000000000000;123456;7;62574198";
            StringBuilder sb = new StringBuilder();
            new GameHighscore("Alice", 123456, new DateTime(638000000000000000), 7, true).Encode(sb);
            Assert.Equal(alice, sb.ToString());

            // Lines start with L for a local entry or W for another one. The third line repeats
            // the first with a higher score and the same last field, and the fourth has another
            // last field; the table read back holds only the first two.
            File.WriteAllLines(Path.Combine(driver.SaveFolder, "scores_saved.txt"), new[]
            {
                "L " + alice,
                "W Bob;638100000000000000;98765;3;46679524",
                "L Alice;638000000000000000;999999;7;62574198",
                "L Carl;638000000000000000;5000;2;1",
            });
            var table = new FreshTable("scores_saved.txt").Highscores.Cast<GameHighscore>().ToList();

            Assert.Equal(new[] { "Alice", "Bob" }, table.Select(h => h.Gamer));
            Assert.Equal(123456, table[0].Score);
            Assert.Equal(7u, table[0].MaxLevel);
            Assert.Equal(638000000000000000, table[0].When.Ticks);
            Assert.True(table[0].IsLocal);
            Assert.False(table[1].IsLocal);
        }

        [Fact]
        public void TableRanksHighestFirstAndFindsThePlayersBestAndPosition()
        {
            driver.ToMainMenu();
            // The file is deleted first, so the table starts empty and BestEntry finds nothing.
            File.Delete(Path.Combine(driver.SaveFolder, "scores_rules.txt"));
            FreshTable table = new FreshTable("scores_rules.txt");
            string me = QuasarPlayer.GetPlayerName(PlayerIndex.One);
            DateTime t = new DateTime(638000000000000000);
            uint position = 99;
            Assert.Null(table.BestEntry(PlayerIndex.One, ref position));

            table.SetNewScore(new GameHighscore(me, 3000, t.AddHours(2), 1, true));
            table.SetNewScore(new GameHighscore("Amy", 3000, t.AddHours(1), 1, false));
            table.SetNewScore(new GameHighscore("Zed", 9000, t, 4, false));
            table.SetNewScore(new GameHighscore(me, 7000, t.AddHours(3), 2, true));
            // The same entry added twice is kept once: five calls leave four entries.
            table.SetNewScore(new GameHighscore(me, 7000, t.AddHours(3), 2, true));

            // Higher scores rank first; between the equal 3000s, the entry made an hour sooner
            // comes first and is third.
            Assert.Equal(new long[] { 9000, 7000, 3000, 3000 }, table.Highscores.Select(h => h.Score));
            Assert.Equal("Amy", table.Highscores[2].Gamer);
            // The aggregate list holds three entries, here one per gamer, and the local aggregate
            // holds the two local entries.
            Assert.Equal(new long[] { 9000, 7000, 3000 }, table.AggregateHighscores.Select(h => h.Score));
            Assert.Equal(new long[] { 7000, 3000 }, table.LocalAggregateHighscores.Select(h => h.Score));
            var friends = new List<GameHighscore>();
            Assert.Equal(1, table.GetFriendHighScores(friends, PlayerIndex.One));
            Assert.Equal(7000, friends[0].Score);

            // position is zero-based: the 7000 behind 9000 is 1, a score of 5000 would go in at 2,
            // and the message shows position 1 as #2.
            Assert.Equal(7000, table.BestEntry(PlayerIndex.One, ref position).Score);
            Assert.Equal(1u, position);
            Assert.Equal(2, table.PositionForScore(5000));
            Assert.Contains("#2", table.NotifyMessage(friends[0], position));
        }

        [Fact]
        public void HighScoresScreenShowsListsInPagesJumpsToThePlayerSharesAndWarnsOnce()
        {
            driver.ToMainMenu();
            // Clearing the flag makes the next opening of the screen show the warning.
            Config.GameConfig.HighScoresWarningShown = false;
            GameP2PScoreManager.Instance.SetNewScore(PlayerIndex.One, 1000, 1);
            // Ten entries of other gamers, each over 100000000, fill the top of the aggregate
            // list.
            for (int i = 0; i < 10; i++)
            {
                GameP2PScoreManager.Instance.SetNewScore(new GameHighscore("World" + i, 100000000 + i, DateTime.Now, 9, false));
            }
            string me = QuasarPlayer.GetPlayerName(PlayerIndex.One);
            uint position = 0;
            // position receives the player's place in the table, used for the jump below.
            GameP2PScoreManager.Instance.BestEntry(PlayerIndex.One, ref position);
            int worldCount = GameP2PScoreManager.Instance.AggregateHighscores.Count;

            OpenHighScores();
            // The warning shows, and its flag is already written to config.xml.
            Assert.True(driver.Layout.IsDialogShown);
            Assert.Contains("<HighScoresWarningShown>True<", File.ReadAllText(Path.Combine(driver.SaveFolder, "config.xml")));
            driver.Press(Keys.Enter);
            HighScores list = (HighScores)driver.Layout.GetControl("MainGroup/HighScores");
            Selector pages = (Selector)driver.Layout.GetControl("MainGroup/Page");

            // The screen opens on list 2, which holds only the player's entry.
            Assert.Equal(2, list.CurrentOption);
            Assert.Equal(me, list.GetEntries().Single().Gamer);

            driver.Press(Keys.Up);
            // List 1 is the aggregate list in pages of five: 12 entries make (12 + 4) / 5 = 3
            // pages, with one selector option per page and the highest score first.
            Assert.Equal(1, list.CurrentOption);
            Assert.Equal((worldCount + 4) / 5, list.PageCount);
            Assert.Equal(list.PageCount, pages.Options.Count);
            Assert.Equal(100000009, list.GetEntries()[0].Score);
            Assert.Equal(5, list.GetEntries().Count);

            // Right then Down move to page 1, whose first item is 5.
            driver.Press(Keys.Right);
            driver.Press(Keys.Down);
            Assert.Equal(1, list.CurrentPage);
            Assert.Equal(5, list.BaseItem);

            driver.Press(Keys.Left);
            // X jumps to the player's page and row: position 12 is page 2, row 2, and the page
            // selector follows.
            driver.Press(Keys.X);
            Assert.Equal((int)position / 5, list.CurrentPage);
            Assert.Equal(list.CurrentPage, pages.CurrentOption);
            Assert.Equal(me, list.GetEntries()[(int)position % 5].Gamer);

            driver.Press(Keys.Up);
            // List 0 shows up to five entries, all local.
            Assert.Equal(0, list.CurrentOption);
            Assert.Equal(Math.Min(5, GameP2PScoreManager.Instance.LocalAggregateHighscores.Count), list.GetEntries().Count);
            Assert.All(list.GetEntries(), h => Assert.True(h.IsLocal));

            Assert.False(AwardManager.Instance.IsUnlocked(PlayerIndex.One, GameAwards.BragRights));
            // Sharing with Y unlocks BragRights and shows its popup.
            driver.Press(Keys.Y);
            Assert.True(AwardManager.Instance.IsUnlocked(PlayerIndex.One, GameAwards.BragRights));
            driver.StepUntil(() => AwardsScene.Instance.Popup?.Award.Id == GameAwards.BragRights, 2000);

            driver.Press(Keys.Escape);
            driver.StepUntil(() => driver.Section is MainMenuSection, 10);
            // The warning is not shown again, in this run or after a new start, as its flag was
            // saved.
            OpenHighScores();
            Assert.False(driver.Layout.IsDialogShown);
            driver.Restart();
            OpenHighScores();
            Assert.False(driver.Layout.IsDialogShown);
        }

        /// <summary>
        /// Goes to a new main menu, moves focus to the HighScores item, enters it, and steps once
        /// more after the section is current.
        /// </summary>
        void OpenHighScores()
        {
            driver.ToMainMenu();
            driver.FocusOn("HighScores");
            driver.Press(Keys.Enter);
            driver.StepUntil(() => driver.Section is HighScoresSection, 10);
            driver.Step();
        }
    }
}

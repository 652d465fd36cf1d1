/*
 * Provides the high scores selector, whose options are local (0), world (1) and friends (2),
 * starting on friends. Each option change goes through the SendEvent override. That reloads the
 * scores buffer from GameP2PScoreManager, resets the page to zero and then notifies listeners.
 * GetEntries, PageCount and BaseItem read that buffer in pages of five. The goTo methods jump to
 * the page holding a local entry or a named player's entry without reloading. HighScoresCreator is
 * a lazily created singleton that builds a HighScores from its layout and parses the XML element.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.GameUtils.Awards;
using Quasar.GUI.Controls.GroupControls;
using System.Xml.Linq;
using InfinityDanger.Scores;
using Quasar.GameUtils.Scores;
using Quasar.GameUtils.Player;
using QuasarPlayer = Quasar.GameUtils.Player.Player;

namespace InfinityDanger.Template.Controls
{
    /// <summary> The selector of the high scores section. </summary>
    class HighScores : Selector 
    {
        public const string Type="HighScores";

        private const int EntriesPerPage = 5;

        /// <summary>
        /// Zero-based index of the page shown.
        /// </summary>
        private int currentPage;

        private List<GameHighscore> scores;

        /// <summary>
        /// Count returned by the score manager; paging and searches read only indices below it.
        /// </summary>
        private int scoreCount;

        public override string ControlType
        {
            get { return Type; }
        }

        public int CurrentPage
        {
            get { return currentPage; }
            set { currentPage = value; }
        }

        /// <summary>
        /// True only for the world option; it is also passed to GetHighscores to choose the world
        /// scores over the local ones.
        /// </summary>
        public bool IsGlobal
        {
            get { return currentOption == 1; }
        }

        /// <summary>
        /// One list is reused by every GetEntries call, so its contents are replaced each time and
        /// callers should not keep it across calls.
        /// </summary>
        private List<GameHighscore> scoreList = new List<GameHighscore>(EntriesPerPage);

        public List<GameHighscore> GetEntries()
        {
            scoreList.Clear();

            // With 12 scores on page 2, i runs from 10 up to min(12, 15) = 12, giving two entries;
            // a page past the end gives an empty list.
            for (int i = currentPage * EntriesPerPage; i < Math.Min(scoreCount, (currentPage + 1) * EntriesPerPage); i++)
            {
                scoreList.Add(scores[i]);
            }

            return scoreList;
        }

        private void updateData()
        { 
            if (currentOption == 2)
            {
                // The friends list is fetched for the first player in
                // Quasar.Input.Controls.PlayerIndices.
                var who = Quasar.Input.Controls.PlayerIndices;

                if (who.Count > 0)
                {
                    var first = who[0];
                    // Update friend score data
                    scoreCount = GameP2PScoreManager.Instance.GetFriendHighScores(scores, first);
                }
            } 
            else 
            {
                scoreCount = GameP2PScoreManager.Instance.GetHighscores(scores, currentOption == 1);
            }

            // Every reload returns to the first page.
            currentPage = 0;
        }

        public int PageCount 
        { 
            // Ceiling division with a floor of one: 0 scores give 1 page, 5 give 1, 6 give 2.
            get { return Math.Max(1, (scoreCount + EntriesPerPage - 1) / EntriesPerPage); }
        }

        public int BaseItem
        {
            // Index of the first entry on the current page, for example 10 on page 2.
            get { return currentPage * EntriesPerPage; }
        }

        public void goToFirstLocal()
        {
            currentPage = 0;
            for (int i = 0; i < scoreCount; i++)
            {
                var score = scores[i];
                if (score.IsLocal)
                {
                    // A first local entry at index 7 lands on page 1; if there is none, the page
                    // stays 0.
                    currentPage = i / EntriesPerPage;
                    break;
                }
            }
            // Calls the base SendEvent, not the override, so listeners are notified without a
            // reload resetting the page that was just chosen.
            base.SendEvent();
        }

        public void goToFirstResult(PlayerIndex index)
        {
            var name = QuasarPlayer.GetPlayerName(index);
            
            currentPage = 0;

            for (int i = 0; i < scoreCount; i++)
            {
                var score = scores[i];
                // Matches the gamer field to the player's name by exact string equality; the first
                // match in list order decides the page.
                if (score.Gamer == name)
                {
                    currentPage = i / EntriesPerPage;
                    break;
                }
            }

            base.SendEvent();
        }

        /// <summary>
        /// Returns the first entry whose gamer equals the tag, which is the best one only if the
        /// manager filled the list in ranked order; null when none match.
        /// </summary>
        public GameHighscore bestScore(string gamertag)
        {
            for (int i = 0; i < scoreCount; i++)
            {
                var score = scores[i];
                if (score.Gamer == gamertag)
                    return score;
            }
            return null;
        }

        public HighScores(Layout layout) : base(layout)
        {
            // This way we make sure we can hold every single high score inside our buffer
            // But we do not eat more memory than needed
            scores = new List<GameHighscore>(Math.Max(
                GameP2PScoreManager.Instance.LocalAggregateHighscores.Count,
                GameP2PScoreManager.Instance.AggregateHighscores.Count));


            // Fill must come first because it sets the friends option that the initial updateData
            // loads.
            Fill();

            updateData();
        }

        public override void parseXml(XElement xe)
        {
            base.parseXml(xe);
            // Set after the base parse, so it overrides any loop setting in the XML and the
            // selection stops at both ends.
            Loop = false;
        }

        public void Fill()
        {
            options.Clear();
            options.Add(0, Quasar.Language.LanguageExtender.Translate("LOCAL"));
            options.Add(1, Quasar.Language.LanguageExtender.Translate("WORLD"));
            options.Add(2, Quasar.Language.LanguageExtender.Translate("FRIENDS"));
            currentOption = 2;
        }

        public void NotifyScores(PlayerIndex who)
        {
            // Nothing happens while a dialog is open; a player who is not signed in to Live is
            // shown an error message instead.
            if (!Layout.IsDialogShown)
            {
                if (QuasarPlayer.IsSignedInToLive(who))
                {
                    // Update scores for this player
                    GameP2PScoreManager.Instance.NotifyScores(who);
                }
                else
                {
                    Layout.ShowMessage(Quasar.Language.LanguageExtender.Translate("DOH"),
                        Quasar.Language.LanguageExtender.Translate("ERROR_CHALLENGE"));
                }
            }
        }

        // We want to filter the scores, so they are displayed properly.
        protected override void SendEvent()
        {
            // The reload, and with it the reset to page 0, happens before listeners are notified
            // of the change.
            updateData();

            base.SendEvent();
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }

    public class HighScoresCreator : IGroupControlCreator
    {
        private static HighScoresCreator instance;

        public static HighScoresCreator Instance 
        {
            get
            {
                if (instance == null)
                    instance = new HighScoresCreator();
                return instance;
            }
        }

        public GroupControl ParseXml(System.Xml.Linq.XElement xe, Layout layout)
        {
            // Each call builds a new selector whose constructor loads friends scores before the
            // XML is applied.
            HighScores sel = new HighScores(layout);

            sel.parseXml(xe);

            return sel; 
        }
    }
}

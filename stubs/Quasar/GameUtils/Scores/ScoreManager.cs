// Stand-in for the framework's score manager: a high score table kept in the save folder.
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Storage;

namespace Quasar.GameUtils.Scores
{
    /// <summary>
    /// Holds every entry this machine knows (no network: only scores made here). Saved as text, one entry a
    /// line: "L " or "W " (local or not) and the entry's encoded form; entries that fail to decode (bad
    /// checksum) are dropped on load.
    /// </summary>
    public class ScoreManager<T> where T : Highscore, new()
    {
        #region Fields

        /// <summary>Whether entries made on this machine are kept.</summary>
        protected bool storeLocalData = true;

        /// <summary>Whether entries from elsewhere are kept.</summary>
        protected bool storeGlobalData = true;

        /// <summary>In the save folder.</summary>
        protected string fileName = "highscores.txt";

        /// <summary>Most entries kept; the lowest ranked go first.</summary>
        protected int capacity = 1000;

        private ScoreOrganizer<T> scoreOrganizer;
        private List<T> highscores = new List<T>();
        private List<T> localHighscores = new List<T>();
        private List<T> aggregateHighscores = new List<T>();
        private bool loaded;

        #endregion

        #region Properties

        public ScoreOrganizer<T> ScoreOrganizer
        {
            get { return scoreOrganizer; }
        }

        /// <summary>Best first.</summary>
        public IList<T> Highscores
        {
            get { EnsureLoaded(); return highscores; }
        }

        /// <summary>Every entry made on this machine, best first.</summary>
        public IList<T> LocalAggregateHighscores
        {
            get { EnsureLoaded(); return localHighscores; }
        }

        /// <summary>Each gamer's best entry, best first (the world list).</summary>
        public IList<T> AggregateHighscores
        {
            get { EnsureLoaded(); return aggregateHighscores; }
        }

        /// <summary>Always false: one list, no daily or weekly ones.</summary>
        public bool SupportsPeriods
        {
            get { return false; }
        }

        #endregion

        #region Constructors

        protected ScoreManager(ScoreOrganizer<T> scoreOrganizer)
        {
            this.scoreOrganizer = scoreOrganizer;
        }

        #endregion

        #region Methods

        /// <summary>Loads the table the first time it is called.</summary>
        public virtual void Update()
        {
            EnsureLoaded();
        }

        /// <summary>Ignored if the table already has the entry; saves the table.</summary>
        public void SetNewScore(T score)
        {
            EnsureLoaded();
            if (score == null || (score.IsLocal ? !storeLocalData : !storeGlobalData))
            {
                return;
            }
            foreach (T entry in highscores)
            {
                if (entry.Equals(score))
                {
                    return;
                }
            }
            highscores.Add(score);
            Organize();
            Save();
        }

        /// <summary>The world list (global) or the local list; returns the count.</summary>
        public int GetHighscores<TList>(List<TList> result, bool global) where TList : T
        {
            return Fill(result, global ? AggregateHighscores : LocalAggregateHighscores, null);
        }

        /// <summary>The best entries of the player and the player's friends; returns the count.</summary>
        public int GetFriendHighScores<TList>(List<TList> result, PlayerIndex who) where TList : T
        {
            HashSet<string> names = new HashSet<string>();
            names.Add(Player.Player.GetPlayerName(who));
            ISignedInGamer gamer = PlatformInterface.Instance != null ? PlatformInterface.Instance.GetGamer(who) : null;
            if (gamer != null)
            {
                foreach (IFriendGamer friend in gamer.GetFriends())
                {
                    names.Add(friend.Gamertag);
                }
            }
            return Fill(result, AggregateHighscores, names);
        }

        /// <summary>Position 0 is first; null when the player has no entry.</summary>
        public T BestEntry(PlayerIndex who, ref uint position)
        {
            string name = Player.Player.GetPlayerName(who);
            IList<T> list = AggregateHighscores;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Gamer == name)
                {
                    position = (uint)i;
                    return list[i];
                }
            }
            return null;
        }

        /// <summary>Through the organizer.</summary>
        public virtual void NotifyScores(PlayerIndex who)
        {
            scoreOrganizer.NotifyScores(who);
        }

        public void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (T entry in highscores)
            {
                sb.Append(entry.IsLocal ? "L " : "W ");
                entry.Encode(sb);
                sb.Append('\n');
            }
            StorageManager.Instance.Save(fileName, sb.ToString());
        }

        /// <summary>An entry to decode a saved line into; one that is not a T skips the line.</summary>
        protected virtual Highscore CreateEmptyHighScore()
        {
            return new T();
        }

        /// <summary>Called for each entry dropped: past the capacity, or failing to decode on load.</summary>
        protected virtual void HighscoreRemoved(Highscore hs)
        {
        }

        private void EnsureLoaded()
        {
            if (loaded)
            {
                return;
            }
            loaded = true;

            string text = StorageManager.Instance.Load(fileName);
            if (text != null)
            {
                using (StringReader reader = new StringReader(text))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.Length < 3 || line[1] != ' ')
                        {
                            continue;
                        }
                        T entry = CreateEmptyHighScore() as T;
                        if (entry == null)
                        {
                            continue;
                        }
                        entry.IsLocal = line[0] == 'L';
                        if (entry.Decode(line.Substring(2)))
                        {
                            highscores.Add(entry);
                        }
                        else
                        {
                            HighscoreRemoved(entry);
                        }
                    }
                }
            }
            Organize();
        }

        private void Organize()
        {
            highscores.Sort(scoreOrganizer.Compare);
            while (highscores.Count > capacity)
            {
                T removed = highscores[highscores.Count - 1];
                highscores.RemoveAt(highscores.Count - 1);
                HighscoreRemoved(removed);
            }

            localHighscores.Clear();
            aggregateHighscores.Clear();
            HashSet<string> seen = new HashSet<string>();
            foreach (T entry in highscores)
            {
                if (entry.IsLocal)
                {
                    localHighscores.Add(entry);
                }
                if (seen.Add(entry.Gamer))
                {
                    aggregateHighscores.Add(entry);
                }
            }
        }

        private static int Fill<TList>(List<TList> result, IList<T> source, HashSet<string> names) where TList : T
        {
            result.Clear();
            foreach (T entry in source)
            {
                if (entry is TList && (names == null || names.Contains(entry.Gamer)))
                {
                    result.Add((TList)entry);
                }
            }
            return result.Count;
        }

        #endregion
    }
}

// Stand-in for the framework's stats manager: statistics per profile, kept in the save folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Storage;

namespace Quasar.GameUtils.Stats
{
    /// <summary>Values are saved as <c>&lt;Stats&gt;&lt;Profile Name=".."&gt;&lt;Stat Id=".." Value="3" /&gt;</c>.</summary>
    public class StatsManager
    {
        #region Fields

        public const string DefinitionsFile = "Content/Stats.xml";

        /// <summary>In the save folder.</summary>
        public const string FileName = "stats.xml";

        private static StatsManager instance;

        private List<Stat> stats = new List<Stat>();
        private Dictionary<string, Dictionary<string, uint>> profiles = new Dictionary<string, Dictionary<string, uint>>();
        private bool loaded;
        private bool dirty;

        #endregion

        #region Properties

        public static StatsManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new StatsManager();
                }
                return instance;
            }
        }

        /// <summary>In definition order.</summary>
        public IList<Stat> Stats
        {
            get { EnsureLoaded(); return stats; }
        }

        #endregion

        #region Methods

        /// <summary>Null when unknown.</summary>
        public Stat GetStat(string id)
        {
            EnsureLoaded();
            return stats.Find(s => s.Id == id);
        }

        /// <summary>0 when never set.</summary>
        public uint GetStatProgress(PlayerIndex who, string id)
        {
            uint value;
            return GetValues(who).TryGetValue(id, out value) ? value : 0;
        }

        /// <summary>Stops at uint.MaxValue.</summary>
        public void IncStatProgress(PlayerIndex who, string id, uint amount)
        {
            Dictionary<string, uint> values = GetValues(who);
            uint value;
            values.TryGetValue(id, out value);
            values[id] = (uint)Math.Min(uint.MaxValue, (ulong)value + amount);
            dirty = true;
        }

        /// <summary>A record stat keeps the highest value set.</summary>
        public void SetStatProgress(PlayerIndex who, string id, uint value)
        {
            Dictionary<string, uint> values = GetValues(who);
            Stat stat = GetStat(id);
            uint old;
            if (stat != null && stat.KeepMax && values.TryGetValue(id, out old) && old > value)
            {
                return;
            }
            values[id] = value;
            dirty = true;
        }

        /// <summary>
        /// Loads the definitions and saved values the first time, and saves changed values while
        /// saving is enabled.
        /// </summary>
        public void Update()
        {
            EnsureLoaded();
            if (dirty && StorageManager.Instance.SaveEnabled)
            {
                Write();
            }
        }

        /// <summary>Writes at once, even while saving is disabled, and flushes storage.</summary>
        public void Save()
        {
            EnsureLoaded();
            Write();
            StorageManager.Instance.Flush();
        }

        private Dictionary<string, uint> GetValues(PlayerIndex who)
        {
            EnsureLoaded();
            return ProfileFile.Of(profiles, who);
        }

        private void EnsureLoaded()
        {
            if (loaded)
            {
                return;
            }
            loaded = true;

            XElement definitions = ProfileFile.ReadContent(DefinitionsFile);
            if (definitions != null)
            {
                foreach (XElement element in definitions.Elements("Stat"))
                {
                    string id = (string)element.Attribute("Id");
                    if (!string.IsNullOrEmpty(id))
                    {
                        stats.Add(new Stat(id, (string)element.Attribute("Keep") == "max"));
                    }
                }
            }

            ProfileFile.Load(FileName, "Stat", profiles, element => ProfileFile.ParseUInt((string)element.Attribute("Value"), 0));
        }

        private void Write()
        {
            ProfileFile.Save(FileName, "Stats", "Stat", profiles, (element, value) =>
            {
                element.Add(new XAttribute("Value", value.ToString(CultureInfo.InvariantCulture)));
            });
            dirty = false;
        }

        #endregion
    }
}

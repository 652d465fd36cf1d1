// Stand-in for the framework's award manager: award progress per profile, unlocking and popups.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Storage;

namespace Quasar.GameUtils.Awards
{
    /// <summary>
    /// An award unlocks when its progress reaches its target or on <see cref="UnlockAward"/>;
    /// unlocking shows a popup through <see cref="AwardsSection"/>. Progress is saved as
    /// <c>&lt;Awards&gt;&lt;Profile Name=".."&gt;&lt;Award Id=".." Progress="3" Unlocked="false" /&gt;</c>.
    /// </summary>
    public class AwardManager
    {
        #region Fields

        public const string DefinitionsFile = "Content/Awards.xml";

        /// <summary>In the save folder.</summary>
        public const string FileName = "awards.xml";

        private static AwardManager instance;

        private List<Award> awards = new List<Award>();
        private Dictionary<string, Dictionary<string, AwardProgress>> profiles = new Dictionary<string, Dictionary<string, AwardProgress>>();
        private bool loaded;
        private bool dirty;

        #endregion

        #region Properties

        public static AwardManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AwardManager();
                }
                return instance;
            }
        }

        /// <summary>In definition order.</summary>
        public IList<Award> Awards
        {
            get { EnsureLoaded(); return awards; }
        }

        #endregion

        #region Methods

        /// <summary>Null when unknown.</summary>
        public Award GetAward(string id)
        {
            EnsureLoaded();
            return awards.Find(a => a.Id == id);
        }

        public bool IsUnlocked(PlayerIndex who, string id)
        {
            return GetProgress(who, id).Unlocked;
        }

        public uint GetAwardProgress(PlayerIndex who, string id)
        {
            return GetProgress(who, id).Progress;
        }

        /// <summary>Raises the progress to the target; shows the popup the first time.</summary>
        public void UnlockAward(PlayerIndex who, string id)
        {
            AwardProgress progress = GetProgress(who, id);
            if (progress.Unlocked)
            {
                return;
            }
            Award award = GetAward(id);
            if (award != null && progress.Progress < award.Target)
            {
                progress.Progress = award.Target;
            }
            Unlock(who, id, progress);
        }

        /// <summary>Unlocks when the progress reaches the award's target (never for target 0).</summary>
        public void IncAwardProgress(PlayerIndex who, string id, uint amount)
        {
            AwardProgress progress = GetProgress(who, id);
            if (progress.Unlocked)
            {
                return;
            }
            progress.Progress = (uint)Math.Min(uint.MaxValue, (ulong)progress.Progress + amount);
            dirty = true;

            Award award = GetAward(id);
            if (award != null && award.Target > 0 && progress.Progress >= award.Target)
            {
                Unlock(who, id, progress);
            }
        }

        /// <summary>
        /// Loads the definitions and saved progress the first time, and saves changed progress while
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

        private void Unlock(PlayerIndex who, string id, AwardProgress progress)
        {
            progress.Unlocked = true;
            dirty = true;
            Award award = GetAward(id) ?? new Award(id, id, 1);
            AwardsSection.Instance.ShowPopup(who, award);
        }

        private AwardProgress GetProgress(PlayerIndex who, string id)
        {
            EnsureLoaded();
            Dictionary<string, AwardProgress> progresses = ProfileFile.Of(profiles, who);
            AwardProgress progress;
            if (!progresses.TryGetValue(id, out progress))
            {
                progress = new AwardProgress();
                progresses[id] = progress;
            }
            return progress;
        }

        private void EnsureLoaded()
        {
            if (loaded)
            {
                return;
            }
            loaded = true;
            LoadDefinitions();
            LoadProgress();
        }

        private void LoadDefinitions()
        {
            XElement root = ProfileFile.ReadContent(DefinitionsFile);
            if (root == null)
            {
                return;
            }
            foreach (XElement element in root.Elements("Award"))
            {
                string id = (string)element.Attribute("Id");
                if (string.IsNullOrEmpty(id))
                {
                    continue;
                }
                awards.Add(new Award(id,
                    (string)element.Attribute("Name") ?? id,
                    ProfileFile.ParseUInt((string)element.Attribute("Target"), 1)));
            }
        }

        private void LoadProgress()
        {
            ProfileFile.Load(FileName, "Award", profiles, element =>
            {
                AwardProgress progress = new AwardProgress();
                progress.Progress = ProfileFile.ParseUInt((string)element.Attribute("Progress"), 0);
                progress.Unlocked = (string)element.Attribute("Unlocked") == "true";
                return progress;
            });
        }

        private void Write()
        {
            ProfileFile.Save(FileName, "Awards", "Award", profiles, (element, progress) =>
            {
                element.Add(new XAttribute("Progress", progress.Progress.ToString(CultureInfo.InvariantCulture)),
                    new XAttribute("Unlocked", progress.Unlocked ? "true" : "false"));
            });
            dirty = false;
        }

        #endregion

        private class AwardProgress
        {
            public uint Progress;
            public bool Unlocked;
        }
    }
}

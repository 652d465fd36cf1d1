// Stand-in for the framework's award popup section: shows a popup for each award as it unlocks.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Sections;

namespace Quasar.GameUtils.Awards
{
    public class AwardPopup
    {
        #region Fields

        private Award award;

        #endregion

        #region Properties

        public Award Award
        {
            get { return award; }
        }

        #endregion

        #region Constructors

        public AwardPopup(Award award)
        {
            this.award = award;
        }

        #endregion
    }

    /// <summary>
    /// Runs over every screen, showing award popups one after another, each for <see cref="PopupTime"/>
    /// milliseconds, in the <see cref="AwardsScene"/>. The game adds <see cref="Instance"/> as an extra section.
    /// </summary>
    public class AwardsSection : ExtraSection
    {
        #region Fields

        /// <summary>Milliseconds.</summary>
        public const long PopupTime = 4000;

        private static AwardsSection instance;

        private Queue<AwardPopup> waiting = new Queue<AwardPopup>();
        private AwardPopup current;
        private long shownTime;

        #endregion

        #region Properties

        public static AwardsSection Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AwardsSection();
                }
                return instance;
            }
        }

        #endregion

        #region Constructors

        public AwardsSection()
            : base(ExtraSection.Priority.Foreground)
        {
        }

        #endregion

        #region Methods

        /// <summary>Queued; shows once the earlier ones are done. The player is ignored.</summary>
        public void ShowPopup(PlayerIndex who, Award award)
        {
            waiting.Enqueue(new AwardPopup(award));
            if (current == null)
            {
                NextPopup();
            }
        }

        /// <summary>
        /// Ends the current popup when its time is up and shows the next.
        /// </summary>
        public override void MainLoop()
        {
            base.MainLoop();
            if (current != null && Quasar.Global.Timer.DefaultTimer.TimeSince(shownTime) >= PopupTime)
            {
                current = null;
                NextPopup();
            }
        }

        protected override void initScenes()
        {
            AddScene(AwardsScene.Instance);
        }

        private void NextPopup()
        {
            current = waiting.Count > 0 ? waiting.Dequeue() : null;
            shownTime = Quasar.Global.Timer.DefaultTimer.TotalTime;
            AwardsScene.Instance.Show(current);
        }

        #endregion
    }
}

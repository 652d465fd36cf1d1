// Stand-in for the framework's award popup section: shows a popup for each award as it unlocks.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Sections;

namespace Quasar.GameUtils.Awards
{
    /// <summary>
    /// An award popup: the award earned.
    /// </summary>
    public class AwardPopup
    {
        #region Fields

        private Award award;

        #endregion

        #region Properties

        /// <summary>
        /// The award earned.
        /// </summary>
        public Award Award
        {
            get { return award; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a popup for the award.
        /// </summary>
        public AwardPopup(Award award)
        {
            this.award = award;
        }

        #endregion
    }

    /// <summary>
    /// Extra section running over every screen that shows award popups one after another, each for
    /// <see cref="PopupTime"/> milliseconds, in the <see cref="AwardsScene"/>. The game adds
    /// <see cref="Instance"/> as an extra section.
    /// </summary>
    public class AwardsSection : ExtraSection
    {
        #region Fields

        /// <summary>
        /// How long each popup shows, in milliseconds.
        /// </summary>
        public const long PopupTime = 4000;

        private static AwardsSection instance;

        private Queue<AwardPopup> waiting = new Queue<AwardPopup>();
        private AwardPopup current;
        private long shownTime;

        #endregion

        #region Properties

        /// <summary>
        /// The single award popup section.
        /// </summary>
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

        /// <summary>
        /// Creates the section above the screens.
        /// </summary>
        public AwardsSection()
            : base(ExtraSection.Priority.Foreground)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Queues a popup for the award; it shows once the earlier ones are done.
        /// </summary>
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

        /// <summary>
        /// Adds the popup scene.
        /// </summary>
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

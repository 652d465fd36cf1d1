// Stand-in for the framework's award popup scene: holds the popup on screen; it draws nothing.
using Quasar.Global;

namespace Quasar.GameUtils.Awards
{
    /// <summary>Shown over the game's scenes; keeps the popup's texts, draws nothing.</summary>
    public class AwardsScene : Scene
    {
        #region Fields

        private static AwardsScene instance;

        private AwardPopup popup;

        #endregion

        #region Properties

        public static AwardsScene Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AwardsScene();
                }
                return instance;
            }
        }

        /// <summary>Null when none.</summary>
        public AwardPopup Popup
        {
            get { return popup; }
        }

        /// <summary>The award's name, or empty.</summary>
        public string Title
        {
            get { return popup != null ? popup.Award.Name : ""; }
        }

        #endregion

        #region Methods

        /// <summary>Null clears it.</summary>
        public void Show(AwardPopup popup)
        {
            this.popup = popup;
        }

        #endregion
    }
}

// Stand-in for the framework's award popup scene: holds the popup on screen; it draws nothing.
using Quasar.Global;

namespace Quasar.GameUtils.Awards
{
    /// <summary>
    /// The scene the award popups are shown in, over the game's own scenes. It keeps the popup's
    /// texts; nothing is drawn.
    /// </summary>
    public class AwardsScene : Scene
    {
        #region Fields

        private static AwardsScene instance;

        private AwardPopup popup;

        #endregion

        #region Properties

        /// <summary>
        /// The single popup scene.
        /// </summary>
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

        /// <summary>
        /// The popup on screen, or null.
        /// </summary>
        public AwardPopup Popup
        {
            get { return popup; }
        }

        /// <summary>
        /// The popup's title: the award's name, or empty.
        /// </summary>
        public string Title
        {
            get { return popup != null ? popup.Award.Name : ""; }
        }

        /// <summary>
        /// The popup's text: how the award was earned, or empty.
        /// </summary>
        public string Text
        {
            get { return popup != null ? popup.Award.Description : ""; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Puts the popup on screen (null clears it).
        /// </summary>
        public void Show(AwardPopup popup)
        {
            this.popup = popup;
        }

        #endregion
    }
}

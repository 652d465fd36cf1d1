// Stand-in for the XNA GamerPresence: keeps the presence mode and value set on it.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The mode is the game's own presence enum (<c>Quasar.GameUtils.Game.GamerPresenceMode</c>),
    /// kept as an <see cref="Enum"/> value.
    /// </summary>
    public class GamerPresence
    {
        #region Fields

        private Enum presenceMode;
        private int presenceValue;

        #endregion

        #region Properties

        public Enum PresenceMode
        {
            get { return presenceMode; }
            set { presenceMode = value; }
        }

        /// <summary>Number some presence modes show, such as the current score.</summary>
        public int PresenceValue
        {
            get { return presenceValue; }
            set { presenceValue = value; }
        }

        #endregion
    }
}

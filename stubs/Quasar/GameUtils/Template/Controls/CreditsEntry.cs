// Stand-in for the framework's credits entry: one person or company of the credits.
using Microsoft.Xna.Framework.Graphics;

namespace Quasar.GameUtils.Template.Controls
{
    /// <summary>
    /// One entry of the credits.
    /// </summary>
    public class CreditsEntry
    {
        #region Properties
        /// <summary>Name of the person or company.</summary>
        public string Name { get; private set; }

        /// <summary>Nickname, or empty.</summary>
        public string Nick { get; private set; }

        /// <summary>Picture or logo.</summary>
        public Texture2D Picture { get; private set; }

        /// <summary>Description, or empty.</summary>
        public string Description { get; private set; }

        /// <summary>Roles.</summary>
        public CreditsFunctions Functions { get; private set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates an entry.
        /// </summary>
        public CreditsEntry(string name, string nick, Texture2D picture, string description, CreditsFunctions functions)
        {
            Name = name;
            Nick = nick;
            Picture = picture;
            Description = description;
            Functions = functions;
        }
        #endregion
    }
}

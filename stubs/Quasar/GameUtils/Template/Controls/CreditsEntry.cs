// Stand-in for the framework's credits entry: one person or company of the credits.
using Microsoft.Xna.Framework.Graphics;

namespace Quasar.GameUtils.Template.Controls
{
    public class CreditsEntry
    {
        #region Properties
        public string Name { get; private set; }

        /// <summary>Empty when there is none.</summary>
        public string Nick { get; private set; }

        public Texture2D Picture { get; private set; }

        /// <summary>Empty when there is none.</summary>
        public string Description { get; private set; }

        public CreditsFunctions Functions { get; private set; }
        #endregion

        #region Constructors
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

// Stand-in for the framework's credits entry: one person or company of the credits.
using Microsoft.Xna.Framework.Graphics;

namespace Quasar.GameUtils.Template.Controls
{
    public class CreditsEntry
    {
        #region Constructors
        public CreditsEntry(string name, string nick, Texture2D picture, string description, CreditsFunctions functions)
        {
        }
        #endregion
    }
}

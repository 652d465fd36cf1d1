// Stand-in for the framework's credits control: pages of people and companies (nothing drawn).
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Quasar.GUI;

namespace Quasar.GameUtils.Template.Controls
{
    /// <summary>
    /// A fixed number of pages; accept turns to the next page up to the last, back cancels. It keeps
    /// its entries.
    /// </summary>
    public class Credits : PagedControl
    {
        #region Fields
        private int numPages;
        private List<string> entries = new List<string>();
        #endregion

        #region Properties
        /// <summary>As given, at least 1.</summary>
        public override int NumPages
        {
            get { return numPages; }
        }

        /// <summary>The names, in the order they were added.</summary>
        public IReadOnlyList<string> Entries
        {
            get { return entries; }
        }

        public override string ControlType
        {
            get { return "Credits"; }
        }
        #endregion

        #region Constructors
        public Credits(int numPages, Layout layout)
            : base(layout, false)
        {
            this.numPages = numPages < 1 ? 1 : numPages;
        }
        #endregion

        #region Methods
        /// <summary>Adds a company with its logo and a description.</summary>
        public void AddItem(string name, Texture2D picture, string description)
        {
            entries.Add(name);
        }

        /// <summary>Adds a person with a nickname, a picture and roles.</summary>
        public void AddItem(string name, string nick, Texture2D picture, CreditsFunctions functions)
        {
            entries.Add(name);
        }
        #endregion
    }
}

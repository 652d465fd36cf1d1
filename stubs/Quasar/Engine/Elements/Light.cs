// Stand-in for the engine's light element.
using Microsoft.Xna.Framework;
using Quasar.Global;

namespace Quasar.Elements
{
    /// <summary>Keeps its colour; nothing is lit.</summary>
    public class Light : Element
    {
        #region Fields
        private Vector3 ambient = Vector3.Zero;
        #endregion

        #region Properties
        public Vector3 Ambient
        {
            get { return ambient; }
            set { ambient = value; }
        }
        #endregion
    }
}

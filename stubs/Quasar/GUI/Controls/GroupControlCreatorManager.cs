// Stand-in for the GUI group control creator manager: the creators of custom control types by type name.
using System.Collections.Generic;

namespace Quasar.GUI.Controls
{
    /// <summary>Looked up by the element name in layout files.</summary>
    public class GroupControlCreatorManager
    {
        #region Fields
        private static GroupControlCreatorManager instance;
        private Dictionary<string, IGroupControlCreator> factories = new Dictionary<string, IGroupControlCreator>();
        #endregion

        #region Properties
        public static GroupControlCreatorManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GroupControlCreatorManager();
                }
                return instance;
            }
        }
        #endregion

        #region Methods
        /// <summary>Replaces any creator already registered for the type.</summary>
        public void addFactory(string controlType, IGroupControlCreator creator)
        {
            factories[controlType] = creator;
        }

        /// <summary>Null when none is registered.</summary>
        public IGroupControlCreator GetFactory(string controlType)
        {
            IGroupControlCreator creator;
            factories.TryGetValue(controlType, out creator);
            return creator;
        }
        #endregion
    }
}

// Stand-in for the GUI group configuration manager: the group settings registered by group id.
using System.Collections.Generic;

namespace Quasar.GUI.Controls
{
    /// <summary>Groups take these settings by their id when they are created.</summary>
    public class GroupConfigurationManager
    {
        #region Fields
        private static GroupConfigurationManager config;
        private Dictionary<string, GroupConfiguration> configs = new Dictionary<string, GroupConfiguration>();
        #endregion

        #region Properties
        public static GroupConfigurationManager Config
        {
            get
            {
                if (config == null)
                {
                    config = new GroupConfigurationManager();
                }
                return config;
            }
        }
        #endregion

        #region Methods
        /// <summary>Replaces any settings already registered for the id.</summary>
        public void AddConfig(string groupId, GroupConfiguration configuration)
        {
            configs[groupId] = configuration;
        }

        /// <summary>Null when none are registered.</summary>
        public GroupConfiguration GetConfig(string groupId)
        {
            GroupConfiguration configuration;
            configs.TryGetValue(groupId, out configuration);
            return configuration;
        }
        #endregion
    }
}

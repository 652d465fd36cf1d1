// Stand-in for the GUI group configuration manager: the group settings registered by group id.
using System.Collections.Generic;

namespace Quasar.GUI.Controls
{
    /// <summary>
    /// Holds the navigation settings that groups take by their id when they are created.
    /// </summary>
    public class GroupConfigurationManager
    {
        #region Fields
        private static GroupConfigurationManager config;
        private Dictionary<string, GroupConfiguration> configs = new Dictionary<string, GroupConfiguration>();
        #endregion

        #region Properties
        /// <summary>
        /// The single manager.
        /// </summary>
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
        /// <summary>
        /// Registers (or replaces) the settings for groups with the given id.
        /// </summary>
        public void AddConfig(string groupId, GroupConfiguration configuration)
        {
            configs[groupId] = configuration;
        }

        /// <summary>
        /// Settings registered for a group id, or null.
        /// </summary>
        public GroupConfiguration GetConfig(string groupId)
        {
            GroupConfiguration configuration;
            configs.TryGetValue(groupId, out configuration);
            return configuration;
        }
        #endregion
    }
}

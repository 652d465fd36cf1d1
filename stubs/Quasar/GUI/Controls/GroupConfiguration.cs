// Stand-in for the GUI group configuration: navigation settings given to groups by id.
namespace Quasar.GUI.Controls
{
    public class GroupConfiguration
    {
        #region Properties
        /// <summary>True when moving past the last control wraps to the first, and back.</summary>
        public bool Loop { get; set; }

        public GroupNavigateMode NavigateMode { get; set; }
        #endregion
    }
}

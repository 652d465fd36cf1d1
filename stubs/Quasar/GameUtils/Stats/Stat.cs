// Stand-in for the framework's stat definition: a stat's id and how its value is kept.
namespace Quasar.GameUtils.Stats
{
    /// <summary>As defined in Content/Stats.xml.</summary>
    public class Stat
    {
        #region Fields

        private string id;
        private bool keepMax;

        #endregion

        #region Properties

        public string Id
        {
            get { return id; }
        }

        /// <summary>Whether setting the stat keeps the highest value set (a record) instead of the last.</summary>
        public bool KeepMax
        {
            get { return keepMax; }
        }

        #endregion

        #region Constructors

        public Stat(string id, bool keepMax)
        {
            this.id = id;
            this.keepMax = keepMax;
        }

        #endregion
    }
}

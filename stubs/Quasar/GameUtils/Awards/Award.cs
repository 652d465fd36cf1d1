// Stand-in for the framework's award definition: an award's id, texts and the progress it needs.
namespace Quasar.GameUtils.Awards
{
    /// <summary>As defined in Content/Awards.xml.</summary>
    public class Award
    {
        #region Fields

        private string id;
        private string name;
        private uint target;

        #endregion

        #region Properties

        public string Id
        {
            get { return id; }
        }

        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// The progress that unlocks the award (1 for awards given at once); 0 when only
        /// <see cref="AwardManager.UnlockAward"/> unlocks it.
        /// </summary>
        public uint Target
        {
            get { return target; }
        }

        #endregion

        #region Constructors

        public Award(string id, string name, uint target)
        {
            this.id = id;
            this.name = name;
            this.target = target;
        }

        #endregion
    }
}

// Stand-in for the framework's award definition: an award's id, texts and the progress it needs.
namespace Quasar.GameUtils.Awards
{
    /// <summary>
    /// An award the game gives, as defined in Content/Awards.xml.
    /// </summary>
    public class Award
    {
        #region Fields

        private string id;
        private string name;
        private string description;
        private uint target;

        #endregion

        #region Properties

        /// <summary>
        /// The id the game uses for the award.
        /// </summary>
        public string Id
        {
            get { return id; }
        }

        /// <summary>
        /// The award's name.
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// How to earn the award.
        /// </summary>
        public string Description
        {
            get { return description; }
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

        /// <summary>
        /// Creates an award definition.
        /// </summary>
        public Award(string id, string name, string description, uint target)
        {
            this.id = id;
            this.name = name;
            this.description = description;
            this.target = target;
        }

        #endregion
    }
}

// Stand-in for the framework's extra section: a section running alongside the current one.
namespace Quasar.GameUtils.Sections
{
    /// <summary>
    /// A section that runs every frame next to the current section while added with
    /// <see cref="BaseGame.AddExtraSection"/>: background extras before the current section,
    /// foreground extras after it.
    /// </summary>
    public class ExtraSection : GameSection
    {
        #region Fields

        private readonly Priority priority;

        #endregion

        #region Properties

        /// <summary>
        /// Whether the section runs behind or above the current section.
        /// </summary>
        public Priority SectionPriority
        {
            get { return priority; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an extra section with the given priority.
        /// </summary>
        public ExtraSection(Priority priority)
            : base(0)
        {
            this.priority = priority;
        }

        #endregion

        /// <summary>
        /// Where an extra section runs relative to the current section.
        /// </summary>
        public enum Priority
        {
            /// <summary>
            /// Behind the current section (updated before it).
            /// </summary>
            Background,

            /// <summary>
            /// Above the current section (updated after it).
            /// </summary>
            Foreground
        }
    }
}

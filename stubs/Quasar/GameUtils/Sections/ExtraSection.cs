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

        public Priority SectionPriority
        {
            get { return priority; }
        }

        #endregion

        #region Constructors

        public ExtraSection(Priority priority)
            : base(0)
        {
            this.priority = priority;
        }

        #endregion

        public enum Priority
        {
            /// <summary>Updated before the current section.</summary>
            Background,

            /// <summary>Updated after the current section.</summary>
            Foreground
        }
    }
}

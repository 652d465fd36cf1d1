// Stand-in for the framework's game root: start-up, the section loop and switching between sections.
using System;
using System.Collections.Generic;
using Quasar.ContentPipeline;
using Quasar.GameUtils.Storage;
using Quasar.Global;
using Quasar.Input;

namespace Quasar.GameUtils.Sections
{
    /// <summary>
    /// Root of a game. <see cref="Start"/> runs <see cref="InitGame"/>: <see cref="LoadConfig"/>,
    /// <see cref="LoadTemplate"/>, then the splash (state 1) for <see cref="SplashTime"/> ms of the
    /// frame clock, then <see cref="PreloadThings"/> and the main menu. Each <see cref="Step"/>
    /// clocks <see cref="Timer.DefaultTimer"/>, reads input and runs <see cref="MainLoop"/>, which
    /// first switches to a requested section (built with <see cref="GetSection"/> before the old one
    /// is disposed), then runs the background extra sections, the current section and the
    /// foreground extra sections, each followed by its scenes. <see cref="XNAGame"/> steps it once
    /// per frame with the frame's real time; tests call <see cref="Start"/> and <see cref="Step"/>
    /// directly, with no window or graphics device.
    /// </summary>
    public class BaseGame : IDisposable
    {
        #region Fields

        public const int MAIN_MENU = 3;

        public const int LOADING = 6;

        public const int SETTINGS = 7;

        public const int EXTRAS = 8;

        public const int OTHER_GAMES = 10;

        public const int HIGHSCORES = 11;

        public const int CREDITS = 12;

        /// <summary>How long the splash (state 1) lasts, in milliseconds of the frame clock.</summary>
        public const int SplashTime = 1000;

        private const int SplashState = 1;
        private const int NoSection = -1;

        private static BaseGame instance;

        protected int state;

        private GameSection currentSection;
        private GameSection nextSection;
        private int nextSectionId = NoSection;
        private long splashStart;
        private bool splashDone;
        private bool finished;
        private readonly List<ExtraSection> extraSections = new List<ExtraSection>();
        private readonly Dictionary<ExtraSection, int> extraSectionCounts = new Dictionary<ExtraSection, int>();

        #endregion

        #region Properties

        /// <summary>The game created last.</summary>
        public static BaseGame Instance
        {
            get { return instance; }
        }

        /// <summary>Id of the current section.</summary>
        public int State
        {
            get { return state; }
        }

        public GameSection CurrentSection
        {
            get { return currentSection; }
        }

        /// <summary>Set by <see cref="FinishGame"/> or <see cref="Dispose"/>.</summary>
        public bool IsFinished
        {
            get { return finished; }
        }

        /// <summary>
        /// A built section to switch to at the next <see cref="MainLoop"/>, or null. A pending
        /// section replaced before the switch is disposed.
        /// </summary>
        public GameSection NextGameSection
        {
            get { return nextSection; }
            set
            {
                DropPendingSection(value);
                nextSection = value;
                nextSectionId = NoSection;
            }
        }

        /// <summary>
        /// Id of the section to build with <see cref="GetSection"/> and switch to at the next
        /// <see cref="MainLoop"/>, or -1 when none is pending.
        /// </summary>
        public int NextGameSectionId
        {
            get { return nextSectionId; }
            set
            {
                DropPendingSection(null);
                nextSection = null;
                nextSectionId = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>Saved files go in the container of the given name.</summary>
        public BaseGame(string containerName)
        {
            StorageManager.ContainerName = containerName;
            instance = this;
            Engine.Game = this;
        }

        #endregion

        #region Methods

        /// <summary>Makes this the engine's game and runs <see cref="InitGame"/>.</summary>
        public void Start()
        {
            Engine.Game = this;
            InitGame();
        }

        /// <summary>
        /// One frame: clocks <see cref="Timer.DefaultTimer"/> by the given milliseconds, reads
        /// input and runs <see cref="MainLoop"/>. Does nothing once the game is finished.
        /// </summary>
        public void Step(int milliseconds)
        {
            if (finished)
            {
                return;
            }
            Timer.DefaultTimer.Clock(milliseconds);
            InputManager.Update();
            MainLoop();
        }

        /// <summary>Config, template, then the splash section (state 1).</summary>
        public virtual void InitGame()
        {
            LoadConfig();
            LoadTemplate();
            splashStart = Timer.DefaultTimer.TotalTime;
            splashDone = false;
            NextGameSectionId = SplashState;
        }

        /// <summary>Nothing in the base.</summary>
        public virtual void LoadConfig()
        {
        }

        /// <summary>Registers the game's GUI template; nothing in the base.</summary>
        protected virtual void LoadTemplate()
        {
        }

        /// <summary>Runs at the end of the splash; nothing in the base.</summary>
        protected virtual void PreloadThings()
        {
        }

        /// <summary>
        /// Loads every asset of type <typeparamref name="T"/> found directly in a content folder
        /// (XML files for <see cref="XmlSource"/>); a missing folder loads nothing.
        /// </summary>
        protected void preloadAssetDir<T>(string directory)
        {
            Engine.ContentManager.PreloadDirectory<T>(directory);
        }

        /// <summary>Whether sign-in changes may be handled in the state; true in the base.</summary>
        protected virtual bool IsSignInSafe(int state)
        {
            return true;
        }

        /// <summary>True in the base.</summary>
        protected virtual bool IsMenuState(int state)
        {
            return true;
        }

        /// <summary>
        /// Builds the section for an id. The base knows the splash (1); others throw.
        /// </summary>
        public virtual GameSection GetSection(int sectionId)
        {
            if (sectionId == SplashState)
            {
                return new GameSection(SplashState);
            }
            throw new ArgumentException("No section has id " + sectionId + ".", "sectionId");
        }

        /// <summary>Switches at the next <see cref="MainLoop"/>.</summary>
        public void GoToMainMenu()
        {
            NextGameSectionId = MAIN_MENU;
        }

        /// <summary>
        /// Ends the game: closes the window (when there is one), then <see cref="Dispose"/>.
        /// </summary>
        public void FinishGame()
        {
            if (finished)
            {
                return;
            }
            if (Engine.XNAGame != null)
            {
                Engine.XNAGame.Exit();
            }
            Dispose();
        }

        /// <summary>
        /// Adds an extra section, run every frame beside the current one. Adding one already added
        /// counts another use; it is initialized afresh when first added.
        /// </summary>
        public void AddExtraSection(ExtraSection section)
        {
            int count;
            extraSectionCounts.TryGetValue(section, out count);
            extraSectionCounts[section] = count + 1;
            if (count == 0)
            {
                int at = extraSections.FindLastIndex(s => s.SectionPriority <= section.SectionPriority) + 1;
                extraSections.Insert(at, section);
                if (section.IsInitialized)
                {
                    section.Dispose();
                }
                section.InitSection();
            }
        }

        /// <summary>
        /// Takes back one use of an extra section; it is removed and disposed when its last use is
        /// taken back.
        /// </summary>
        public void RemoveExtraSection(ExtraSection section)
        {
            int count;
            if (!extraSectionCounts.TryGetValue(section, out count))
            {
                return;
            }
            if (count > 1)
            {
                extraSectionCounts[section] = count - 1;
                return;
            }
            extraSectionCounts.Remove(section);
            extraSections.Remove(section);
            section.Dispose();
        }

        public bool HasExtraSection(ExtraSection section)
        {
            return extraSectionCounts.ContainsKey(section);
        }

        /// <summary>
        /// Ends the splash when due, switches to a requested section, then runs the background extras,
        /// the current section and the foreground extras, each followed by its scenes.
        /// </summary>
        public virtual void MainLoop()
        {
            if (finished)
            {
                return;
            }
            if (state == SplashState && !splashDone && nextSection == null && nextSectionId == NoSection
                && Timer.DefaultTimer.TimeSince(splashStart) >= SplashTime)
            {
                splashDone = true;
                PreloadThings();
                GoToMainMenu();
            }
            SwitchSection();

            ExtraSection[] extras = extraSections.ToArray();
            foreach (ExtraSection extra in extras)
            {
                if (extra.SectionPriority == ExtraSection.Priority.Background && !finished)
                {
                    RunSection(extra);
                }
            }
            if (currentSection != null && !finished)
            {
                RunSection(currentSection);
            }
            foreach (ExtraSection extra in extras)
            {
                if (extra.SectionPriority != ExtraSection.Priority.Background && !finished)
                {
                    RunSection(extra);
                }
            }
        }

        /// <summary>
        /// Disposes the current, pending and extra sections and ends the game.
        /// </summary>
        public virtual void Dispose()
        {
            finished = true;
            GameSection current = currentSection;
            currentSection = null;
            if (current != null)
            {
                current.Dispose();
            }
            DropPendingSection(null);
            nextSection = null;
            nextSectionId = NoSection;
            foreach (ExtraSection extra in extraSections.ToArray())
            {
                extra.Dispose();
            }
            extraSections.Clear();
            extraSectionCounts.Clear();
        }

        private void RunSection(GameSection section)
        {
            section.MainLoop();
            if (!finished)
            {
                section.UpdateScenes();
            }
        }

        private void SwitchSection()
        {
            if (nextSection == null && nextSectionId == NoSection)
            {
                return;
            }
            GameSection next = nextSection ?? GetSection(nextSectionId);
            nextSection = null;
            nextSectionId = NoSection;

            GameSection old = currentSection;
            currentSection = next;
            state = next.Id;
            if (old != null && old != next)
            {
                old.Dispose();
            }
            if (!next.IsInitialized)
            {
                next.InitSection();
            }
        }

        private void DropPendingSection(GameSection replacement)
        {
            if (nextSection != null && nextSection != replacement && nextSection != currentSection)
            {
                nextSection.Dispose();
            }
        }

        #endregion
    }
}

// Stand-in for the framework's stage loader control: loads the game's stage and hands on the section that plays it.
using System;
using Microsoft.Xna.Framework;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GameUtils.Sections;
using Quasar.GUI;
using MenuInput = Quasar.Input.Controls;

namespace Quasar.GameUtils.Template.Controls
{
    public delegate void LoaderEvent();

    public delegate GameSection StageSectionCreator(IStage stage);

    public enum ELoadState
    {
        NOT_STARTED,
        /// <summary>Loading was asked for and runs on the next update.</summary>
        LOADING,
        /// <summary>The stage and its section are loaded.</summary>
        FINISHED,
        ERROR
    }

    /// <summary>
    /// After <see cref="startLoading"/>, its next update loads the stage with
    /// <see cref="GameManager.LoadStage"/> (the game round's PrepareNextStage and DoLoadStage) and
    /// makes its section with <see cref="SectionCreator"/>, keeping it as <see cref="LoadedSection"/>;
    /// then it raises LoadFinished and, without <see cref="NeedsUserConfirm"/>, OnInteraction at once
    /// (with it, when accept is pressed). A load that throws, or no section creator, raises LoadError.
    /// Nothing is drawn.
    /// </summary>
    public class StageLoader : Control
    {
        #region Fields
        private ELoadState loadState = ELoadState.NOT_STARTED;
        private bool needsUserConfirm = true;
        private GameSection loadedSection;
        #endregion

        #region Properties
        /// <summary>The game sets it before loading.</summary>
        public static StageSectionCreator SectionCreator { get; set; }

        public event LoaderEvent LoadFinished;

        /// <summary>
        /// Raised when the loaded section may be shown: right after loading, or on accept when
        /// <see cref="NeedsUserConfirm"/>.
        /// </summary>
        public event LoaderEvent OnInteraction;

        public event LoaderEvent LoadError;

        /// <summary>The player must press accept after loading; true by default.</summary>
        public bool NeedsUserConfirm
        {
            get { return needsUserConfirm; }
            set { needsUserConfirm = value; }
        }

        /// <summary>Null until loaded.</summary>
        public GameSection LoadedSection
        {
            get { return loadedSection; }
        }

        public override string ControlType
        {
            get { return "StageLoader"; }
        }
        #endregion

        #region Constructors
        public StageLoader(Layout layout)
            : base(layout)
        {
        }
        #endregion

        #region Methods
        /// <summary>Loading runs on the next update; ignored once asked.</summary>
        public void startLoading()
        {
            if (loadState == ELoadState.NOT_STARTED)
            {
                loadState = ELoadState.LOADING;
            }
        }

        public override void Update()
        {
            if (loadState == ELoadState.LOADING)
            {
                Load();
            }
            else if (loadState == ELoadState.FINISHED && needsUserConfirm)
            {
                PlayerIndex who = PlayerIndex.One;
                if (MenuInput.ButtonA(ref who))
                {
                    needsUserConfirm = false;
                    Raise(OnInteraction);
                }
            }
        }

        private void Load()
        {
            try
            {
                if (SectionCreator == null)
                {
                    throw new InvalidOperationException("StageLoader.SectionCreator is not set.");
                }
                IStage stage = GameManager.LoadStage();
                loadedSection = SectionCreator(stage);
                if (loadedSection == null)
                {
                    throw new InvalidOperationException("StageLoader.SectionCreator made no section.");
                }
            }
            catch (Exception e)
            {
                loadState = ELoadState.ERROR;
                Console.Error.WriteLine("Stage loading failed: " + e);
                Raise(LoadError);
                return;
            }

            loadState = ELoadState.FINISHED;
            Raise(LoadFinished);
            if (!needsUserConfirm)
            {
                Raise(OnInteraction);
            }
        }

        private static void Raise(LoaderEvent handler)
        {
            if (handler != null)
            {
                handler();
            }
        }
        #endregion
    }
}

// Stand-in for the framework's game section: one screen of the game with its scenes and loop.
using System;
using System.Collections.Generic;
using Quasar.Global;
using Quasar.Render;

namespace Quasar.GameUtils.Sections
{
    /// <summary>
    /// One screen of the game, identified by its section id. <see cref="BaseGame"/> builds it,
    /// calls <see cref="InitSection"/> once (unless it was already initialized), then each frame
    /// calls <see cref="MainLoop"/> and updates its enabled scenes, and disposes it when another
    /// section takes over. Scenes and render passes are kept only; nothing is drawn.
    /// </summary>
    public class GameSection : IDisposable
    {
        #region Fields

        /// <summary>Set by <see cref="initRenderProcesses"/>.</summary>
        protected RenderPass2D mainRenderPass;

        private readonly int id;
        private readonly List<Scene> scenes = new List<Scene>();
        private readonly List<RenderProcess> extraRenderProcesses = new List<RenderProcess>();
        private bool initialized;

        #endregion

        #region Properties

        /// <summary>The game state while this section runs.</summary>
        public int Id
        {
            get { return id; }
        }

        /// <summary>
        /// Whether <see cref="InitSection"/> has run since the section was built or disposed.
        /// </summary>
        public bool IsInitialized
        {
            get { return initialized; }
        }

        public RenderPass2D MainRenderPass
        {
            get { return mainRenderPass; }
        }

        #endregion

        #region Constructors

        public GameSection(int id)
        {
            this.id = id;
        }

        #endregion

        #region Methods

        /// <summary><see cref="initScenes"/>, then <see cref="initRenderProcesses"/>.</summary>
        public virtual void InitSection()
        {
            initScenes();
            initRenderProcesses();
            initialized = true;
        }

        /// <summary>Nothing in the base.</summary>
        protected virtual void initScenes()
        {
        }

        /// <summary>Sets the main render pass and extra render processes; nothing in the base.</summary>
        protected virtual void initRenderProcesses()
        {
        }

        /// <summary>Updated every frame while enabled.</summary>
        protected void AddScene(Scene scene)
        {
            scenes.Add(scene);
        }

        /// <summary>Run before the main pass (kept only).</summary>
        protected void AddExtraRenderProcess(RenderProcess process)
        {
            extraRenderProcesses.Add(process);
        }

        /// <summary>Nothing in the base.</summary>
        public virtual void MainLoop()
        {
        }

        /// <summary>
        /// Updates the enabled scenes, in the order added; called by <see cref="BaseGame"/> after
        /// <see cref="MainLoop"/>.
        /// </summary>
        public void UpdateScenes()
        {
            foreach (Scene scene in scenes.ToArray())
            {
                if (scene.Enabled)
                {
                    scene.Update();
                }
            }
        }

        /// <summary>
        /// Forgets the scenes and render passes (the scenes themselves are not disposed, as
        /// sections may share them); the section can be initialized again.
        /// </summary>
        public virtual void Dispose()
        {
            scenes.Clear();
            extraRenderProcesses.Clear();
            mainRenderPass = null;
            initialized = false;
        }

        #endregion
    }
}

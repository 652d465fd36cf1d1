/*
 * Background extra section that renders BGScene through the game's shared antialias pass, then
 * draws that pass's render target as a post-process scene in its own main 2D pass. The single
 * instance is created eagerly and runs at background priority.
 */
using Quasar.GameUtils.Sections;
using Quasar.Render;
using Quasar.Scenes;
using InfinityDanger.Scenes;

namespace InfinityDanger.Sections
{
    class BGSection : ExtraSection
    {        
        private static BGSection instance = new BGSection();
        public static BGSection Instance
        {
            get { return instance; }
        }

        public BGSection()
            : base(ExtraSection.Priority.Background)
        {
        }

        // Inicialización de escenas, pasadas de postprocesdao y demás. 

        public override void InitSection()
        {
            base.InitSection();

            RenderPass2D antialiasPass = InfinityDangerGame.AntialiasPass;
            // The pass is shared through InfinityDangerGame, so it is cleared before this section
            // sets its clearing, culling and BGScene source.
            antialiasPass.Clear(); // por si acaso, de momento

            antialiasPass.MustClearColor = true;
            antialiasPass.MustClearDepth = true;
            antialiasPass.ZCull = true;
            antialiasPass.addSource(BGScene.Instance);
        }

        // Inicialización de escenas, pasadas de postprocesdao y demás. 
        protected override void initScenes()
        {
            AddScene(BGScene.Instance);
        }


        protected override void initRenderProcesses()
        {
            RenderPass2D antialiasPass = InfinityDangerGame.AntialiasPass ;

            AddExtraRenderProcess(new RenderProcess(antialiasPass));
            mainRenderPass = new RenderPass2D(false);
            // The main pass draws the antialias pass's render target, so the background reaches
            // the screen only through that pass.
            MainRenderPass.addSource(new PostprocessScene(InfinityDangerGame.AntialiasPass.RenderTarget));
        }

        
    }
}

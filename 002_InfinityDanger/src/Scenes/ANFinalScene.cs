/*
 * Post-processes a texture through the ANFinal shader for a stage. It adds two float shader
 * parameters at construction and exposes a write-only Color that sets the post-process diffuse
 * tint.
 */
using Quasar.Scenes;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Quasar.Global;
using Quasar.Shaders;
using Quasar.Drawing.PostProcessingTypes;
using Quasar.Elements.Cameras;
using Quasar.Items;

namespace InfinityDanger.Scenes
{
    class ANFinalScene : PostprocessScene
    {
        #region Fields

        Logic.Stage stage;

        #endregion Fields

        #region Constructors

        public ANFinalScene(Texture2D texture, Logic.Stage stage)
            : base(texture, ShaderManager.Shaders["ANFinal"])
        {
            this.stage = stage;

            // Appended in this order, so these two take the next two positions in FloatParameters.
            PostProcess.Material.FloatParameters.Add(1.0f);///linesAmount
            PostProcess.Material.FloatParameters.Add(0.0f);///currentEffect
        }

        #endregion Constructors

        #region Properties

        public Vector3 Color
        {
            set
            {
                PostProcess.Diffuse = value;
            }
        }

        #endregion Properties

        #region Methods

        public override void Update()
        {
            base.Update();
        }

        #endregion Methods
    }
}

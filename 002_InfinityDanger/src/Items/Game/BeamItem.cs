/*
 * Draws a weapon's beam as a 2048 by 64 textured rectangle with the Beam shader, and each
 * UpdateBeam call makes it follow a Weapon. The constructor turns the quad a quarter turn about X;
 * UpdateBeam then places, turns and fades it from the weapon's current state.
 */
using Quasar;
using Quasar.Meshes;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Quasar.Textures;
using Quasar.Shaders;
using Quasar.Global;
using Quasar.Elements;
using Quasar.Items;
using InfinityDanger.Logic.Boss;
using InfinityDanger.Logic;

namespace InfinityDanger.Items.Game
{
    class BeamItem : RenderItem
    {
        Sized2DRectangleMesh rm;

        public BeamItem()
        {
            rm = new Sized2DRectangleMesh(new Vector2(2048.0f, 64.0f), TextureManager.Textures["Bullets/Beam"]);        
            rm.Shader = ShaderManager.Shaders["Beam"];
            rm.FirstMaterial.SetForcedAlpha(true);
            
            addMesh(rm);

            Transform.Rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitX, -MathHelper.PiOver2);

        }

        public void UpdateBeam(Weapon w)
        {            
            // The offset is 1024 units, half the quad's 2048 length, along the weapon's right
            // direction as mapped by its stage, plus 10 on Y.
            Transform.Translation = new Vector3(0, 10, 0) + w.WorldPosition + w.Stage.WorldPosition(w.Transform.WorldMatrix.Right) * 1024;
            rm.Rotation = w.Transform.WorldMatrix.Rotation;
            // An inactive beam stays faintly visible at 0.2 alpha rather than being hidden.
            rm.Alpha = w.IsBeamActive ? 1.0f : 0.2f;
        }
    }
}

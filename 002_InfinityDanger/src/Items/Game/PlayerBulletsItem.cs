/*
 * Draws every player bullet of the stage as one particle in a single ParticleMesh sized for 2048.
 * Each update copies up to 2048 bullets into the particle data. Each particle gets the bullet's
 * world position, size 32, and a rotation taken from the bullet's direction. Its colour is blended
 * between two fixed RGBA colours by Life/1000.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar;
using Quasar.GameUtils.Logic;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GameUtils.Meshes;
using Quasar.GameUtils.Template;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.Input;
using Quasar.Language;
using Quasar.Meshes;
using Quasar.Meshes.Text;
using InfinityDanger.Logic;
using InfinityDanger.Logic.Mode.Arcade;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Meshes;
using Quasar.Global;
using Quasar.Meshes;
using GameManager = Quasar.GameUtils.Logic.Mode.GameManager;
using Quasar.Particles;
using Quasar.Shaders;
using Quasar.Textures;

namespace InfinityDanger.Items.Game
{
  internal class PlayerBulletsItem : RenderItem
  {
    private Stage stage;

    private ParticleMesh particles;

    public PlayerBulletsItem (Stage stage)
    {
      this.stage = stage;

      particles = new ParticleMesh(TextureManager.Textures["Bullets/Shot"], 2048);
      base.addMesh(particles);
    }

    protected override void DoUpdate ()
    {
      // The count is capped at the mesh capacity, and the loop stops at the same 2048, so bullets
      // beyond it are simply not drawn.
      particles.ParticleNumber = Math.Min(2048, stage.PlayerBullets.Count);

      int id = 0;
      foreach (var b in stage.PlayerBullets)
      {
        if (id >= 2048)
          break;

        // A Life of 500 gives the colour halfway between the two colours; Vector4.Lerp does not
        // clamp, so a Life above 1000 extrapolates past the second colour.
        particles.ParticleData[id++] = new ParticleMesh.Particle(b.WorldPosition, Vector4.Lerp(GameMath.RGBAToVector(251, 201, 0), GameMath.RGBAToVector(239, 24, 11), b.Life / 1000f), 32f, GameMath.VectorAngle(b.Direction));
      }

 

      base.DoUpdate();
    }
  }
}

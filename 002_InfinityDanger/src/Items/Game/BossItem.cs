/*
 * Draws the boss from its game state: a PieceItem tree for the current core, a boost particle
 * effect, and a blob shadow for each living piece. Each update, the boost emitters run only while
 * the boss is alive and thrusting. While they run, they follow the core's position and turn to
 * face the boss's current velocity. The shadow instances are then cleared and rebuilt by walking
 * the live piece tree from the core, and the instance data is uploaded once the walk ends.
 */
using Microsoft.Xna.Framework;
using Quasar;
using Quasar.GameUtils.Logic;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GameUtils.Meshes;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.Input;
using Quasar.Language;
using Quasar.Meshes;
using Quasar.Meshes.Text;
using InfinityDanger.Logic;
using InfinityDanger.Logic.Boss;
using Quasar.Global;
using Quasar.Meshes;
using Quasar.Particles;
using Quasar.Shaders;

namespace InfinityDanger.Items.Game
{
  internal class BossItem : RenderItem
  {


    public BossItem (Stage stage)
    {
      this.stage = stage;
      this.boss = stage.Boss;

      // When the boss evolves it gets a new core, so the whole visual tree under the old core must
      // be replaced.
      boss.OnEvolve += OnEvolve;

      coreItem = new PieceItem(stage, boss.Core);
      base.addChild(coreItem);

      bossBoost = ParticleSystem.Load("BossBoost");
      bossBoost.EnableEmitters = false;
      base.addChild(bossBoost);

      shadowMesh = new InstancedMesh("blobShadow", 256);
      shadowMesh.Shader = ShaderManager.Shaders["Shadow"];
      shadowMesh.FirstMaterial.SetForcedAlpha(true);
      base.addMesh(shadowMesh);
    }

    private void OnEvolve (Boss boss)
    {
      // Release returns the old tree's pooled models before the item is detached, so they can be
      // fetched again by the new PieceItem.
      coreItem.Release();
      base.removeChild(coreItem);
      
      coreItem = new PieceItem(stage, boss.Core);
      base.addChild(coreItem);
    }

    /// <summary>
    /// The walk stops at any dead piece or non-Piece attachable, so nothing attached below a dead
    /// piece gets a shadow.
    /// </summary>
    private void CheckShadows(Attachable attachable)
    {
      if (attachable is Piece && attachable.IsAlive)
      {
        // Only the translation is overwritten, so the 22x scale set on tempMatrix is kept; a piece
        // at (10,0,5) gives (20,-1180,210).
        tempMatrix.Translation = attachable.WorldPosition * 2 + new Vector3(0f, -1180f, 200f);

        shadowMesh.AddInstance(ref tempMatrix, true);

        var piece = ((Piece)attachable);

        foreach (var s in piece.Attachments)
        {
          if (s.AttachedItem != null)
          {
            CheckShadows(s.AttachedItem);

          }
        }
      }
    }

    protected override void DoUpdate ()
    {
      bossBoost.EnableEmitters = boss.IsAlive && boss.IsThrusting;

      if (bossBoost.EnableEmitters)
      {
        bossBoost.Transform.Translation = boss.Core.WorldPosition;
        bossBoost.Transform.Rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitY, GameMath.VectorAngle(boss.CurrentSpeed));
      }
      
      // The instances are cleared first so that dead or removed pieces from the previous frame
      // leave no shadow.
      shadowMesh.ClearInstances();
      CheckShadows(boss.Core);

      shadowMesh.UpdateData();

      base.DoUpdate();
    }

    

    private Boss boss;
    private Stage stage;
    private Matrix tempMatrix = Matrix.CreateScale(22f);
    private PieceItem coreItem;
    private ParticleSystem bossBoost;
    private InstancedMesh shadowMesh;
  }
}

/*
 * Draws a rocket sprite for a missile and keeps a particle emitter at its position. One instance
 * can be reused: SetMissile binds a missile and turns the emitter on, Clear unbinds it and turns
 * the emitter off, and while bound, DoUpdate copies the missile's position and direction every
 * frame.
 */
using Microsoft.Xna.Framework;

using Quasar;
using Quasar.Meshes;
using Quasar.Particles;

using InfinityDanger.Logic;
using Quasar.Global;
using Quasar.Textures;


namespace InfinityDanger.Items.Game
{
	class MissileItem : RenderItem
	{
		private Missile missile;
		private Sized2DRectangleMesh rm;
		private ParticleEmitter missileEmitter;

		public MissileItem(Stage stage, ParticleEmitter emitter)
		{
			
			missileEmitter = emitter;
									
			rm = new Sized2DRectangleMesh(GameGlobals.MissileSize, TextureManager.Textures["Bullets/Rocket"]);
			rm.Offset = new Vector2(0, 0.5f);

			RenderItem ri = new RenderItem();
			ri.addMesh(rm);

			ri.Transform.Rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitX, -MathHelper.PiOver2);
				
			this.addChild(ri);
		}

		public void SetMissile(Missile missile)
		{
			missileEmitter.Enabled = true;
			this.missile = missile;
		}

		public void Clear()
		{
			missile = null;
			missileEmitter.Enabled = false;
		}

		/// <summary>
		/// DoUpdate implementation
		/// </summary>
		protected override void DoUpdate()
		{
			// With no missile bound, the item and emitter stay at their last position.
			if (missile != null)
			{
				// The emitter gets the same world position, so its particles come from the
				// missile.
				missileEmitter.transform.Translation = this.Transform.Translation = missile.WorldPosition;
				rm.Rotation = GameMath.VectorAngle(missile.Direction);
			}

			base.DoUpdate();
		}
		/// <summary>
		/// Perform render
		/// </summary>
		protected override void DoRender()
		{
			base.DoRender();
		}
	}
}

using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Quasar;
using Quasar.Global.Vertex;
using Quasar.Meshes;
using Quasar.Meshes.Generic;
using Quasar.Shaders;

using InfinityDanger.Logic.Boss;
using InfinityDanger.Logic;
using Quasar.Global;


namespace InfinityDanger.Items.Game.HUD
{
	/// <summary>
	/// Mesh showing the weapon count in the boss
	/// </summary>
	class WeaponAmountMesh : UserVertexMesh<VertexPositionColorUV>
	{
		/// <summary>
		/// Radius of the ring
		/// </summary>
		private const float RADIUS = 200;

		/// <summary>
		/// Time of appearing
		/// </summary>
		private const int APPEAR_TIME = 1500;

		#region Private attributes

		/// <summary>
		/// Number of weapons under each type
		/// </summary>
		private int[] weaponCount;

		/// <summary>
		/// Total weapon count
		/// </summary>
		private int totalWeaponCount;

		/// <summary>
		/// Stage
		/// </summary>
		private Stage stage;

		private long updateTime;	// Time the mesh was last updated

		#endregion


		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="stage">Stage</param>
		public WeaponAmountMesh(Stage stage)
		{
			this.stage = stage;

			// Each weapon type draws two lines: an outer ring segment and a spoke.
			PrimitiveType = PrimitiveType.LineList;

			// One slot per weapon type, indexed by (int)Weapon.Type. A type value of 7 or higher
			// would overflow the array.
			weaponCount = new int[(int)Weapon.WeaponType.Count];

			// Initialize the mesh
			initMesh();

			// Load the shader
			shader = ShaderManager.Shaders["WeaponStats"];
			Materials.Add(new Material());
		}

		/// <summary>
		/// Get the weapon type with the most wepoans
		/// </summary>
		public Weapon.WeaponType GetMostFrequentWeapon()
		{
			// A strict > means the first index wins ties. With no weapons, type 0 is returned.
			int mp = 0;
			int mpCount = 0;
			for (int i = 0; i < weaponCount.Length; i++)
			{
				if (weaponCount[i] > mpCount)
				{
					mp = i;
					mpCount = weaponCount[i];
				}
			}

			return (Weapon.WeaponType)mp;
		}

		/// <summary>
		/// Initialize the mesh
		/// </summary>
		private void initMesh()
		{
			int typeCount = (int)Weapon.WeaponType.Count;
			// 7 types × 4 vertices = 28 vertices, giving 14 lines.
			initMesh(typeCount * 4);

			for (int i = 0; i < typeCount; i++)
			{
				verticesBuffer[i * 4].UV = Vector2.Zero;
				verticesBuffer[i * 4 + 1].UV = Vector2.One;
				verticesBuffer[i * 4 + 2].UV = Vector2.Zero;
				verticesBuffer[i * 4 + 3].UV = Vector2.One;

				// Yellow vertices form the ring segment. Dark grey vertices form the spoke.
				verticesBuffer[i * 4].Color = Color.Yellow;
				verticesBuffer[i * 4 + 1].Color = Color.Yellow;
				verticesBuffer[i * 4 + 2].Color = Color.DarkGray;
				verticesBuffer[i * 4 + 3].Color = Color.DarkGray;
			}

			PrimitiveCount = 2 * typeCount;
		}

		/// <summary>
		/// Recursively check the weapon count
		/// </summary>
		private void CheckWeaponCount(Attachable a)
		{
			if (a is Weapon)
			{
				// A Weapon is counted and, if it is also a Piece, its attachments are still
				// walked.
				weaponCount[(int)((Weapon)a).Type]++;
				totalWeaponCount++;
			}

			if (a is Piece)
			{
				foreach (AttachmentPoint p in ((Piece)a).Attachments)
				{
					if (p.AttachedItem != null)
						CheckWeaponCount(p.AttachedItem);
				}
			}
		}

		/// <summary>
		/// Check the weapon count
		/// </summary>
		public void checkValues()
		{
			totalWeaponCount = 0;
			for (int i = 0; i < weaponCount.Length; i++)
				weaponCount[i] = 0;

			// Counts every weapon reachable from the core through attached items, at any depth.
			CheckWeaponCount(stage.Boss.Core);

			// Restarts the appear animation from this moment.
			updateTime = stage.Timer.TotalTime;
		}

		/// <summary>
		/// Update the mesh
		/// </summary>
		public void updateMesh()
		{
			long interval = stage.Timer.TimeSince(updateTime);
			// Ramps from 0 to 1 over 1500 ms. SmoothStep clamps, so the value stays at 1
			// afterwards.
			float appearProgress = MathHelper.SmoothStep(0, 1.0f, interval / (float)APPEAR_TIME);
			// At least 1, so with no weapons every point sits at the inner radius.
			int shareDivisor = Math.Max(1, totalWeaponCount);

			for (int i = 0; i < weaponCount.Length; i++)
			{
				// Seven equal sectors of 2π/7, starting at the top.
				float a1 = MathHelper.PiOver2 + i * MathHelper.TwoPi / weaponCount.Length;
				float a2 = MathHelper.PiOver2 + (i + 1) * MathHelper.TwoPi / weaponCount.Length;

				// The radius grows with this type's share of all weapons, e.g. 3 of 10 puts the
				// point 0.3 of the way from 0.04 to 0.9 of RADIUS.
				verticesBuffer[i * 4].Position = new Vector3(GameMath.VectorFromAngle(a1, GameMath.Interpolate(0.04f, 0.9f, (appearProgress * weaponCount[i]) / shareDivisor) * RADIUS), 0);
				// Joins this type's point to the next type's, wrapping the last back to the first.
				verticesBuffer[i * 4 + 1].Position = new Vector3(GameMath.VectorFromAngle(a2, GameMath.Interpolate(0.04f, 0.9f, (appearProgress * weaponCount[(i + 1) % weaponCount.Length]) / shareDivisor) * RADIUS), 0);

				// Spoke from the centre to the full radius at the sector start.
				verticesBuffer[i * 4 + 2].Position = Vector3.Zero;
				verticesBuffer[i * 4 + 3].Position = new Vector3(GameMath.VectorFromAngle(a1, RADIUS), 0);
			}
		}
	}
}

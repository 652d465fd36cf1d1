using Quasar;
using Quasar.Meshes;
using Quasar.GameUtils.Logic;

using System.Collections.Generic;

using InfinityDanger.Logic.Boss;
using InfinityDanger.Logic;
using Quasar.Global;


namespace InfinityDanger.Items.Game
{
	/// <summary>
	/// Item repreenting a weapon
	/// </summary>
	class WeaponItem : AttachableItem
	{
		/// <summary>
		/// Shared by every WeaponItem, with one mesh pool per weapon type.
		/// </summary>
		private static Dictionary<Weapon.WeaponType, CustomPool<Mesh>> pools;

		/// <summary>
		/// Weapon represented
		/// </summary>
		private Weapon weapon;

		/// <summary>
		/// Mesh of the weapon
		/// </summary>
		private Mesh weaponModel;

		/// <summary>
		/// Static initialization
		/// </summary>
		public static void Initialize()
		{
		}

		/// <summary>
		/// Static constructor
		/// </summary>
		static WeaponItem()
		{
			// All seven types are registered. A type without an entry would throw
			// KeyNotFoundException in the constructor.
			pools = new Dictionary<Weapon.WeaponType, CustomPool<Mesh>>((int)Weapon.WeaponType.Count);

			pools.Add(Weapon.WeaponType.Ballistic, new CustomPool<Mesh>(new ModelPool("Boss/WeaponBallistic"), 20));
			pools.Add(Weapon.WeaponType.Beam, new CustomPool<Mesh>(new ModelPool("Boss/WeaponLaser"), 20));
			pools.Add(Weapon.WeaponType.Cannon, new CustomPool<Mesh>(new ModelPool("Boss/WeaponCannon"), 20));
			pools.Add(Weapon.WeaponType.Missile, new CustomPool<Mesh>(new ModelPool("Boss/WeaponRocket"), 20));
			pools.Add(Weapon.WeaponType.Needle, new CustomPool<Mesh>(new ModelPool("Boss/WeaponNeedle"), 20));
			pools.Add(Weapon.WeaponType.Smash, new CustomPool<Mesh>(new ModelPool("Boss/WeaponSmash"), 20));
			pools.Add(Weapon.WeaponType.Vulcan, new CustomPool<Mesh>(new ModelPool("Boss/WeaponVulcan"), 20));
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="stage">Stage</param>
		/// <param name="weapon">Weapon</param>
		public WeaponItem(Stage stage, Weapon weapon)
			: base(stage, weapon)
		{
			this.weapon = weapon;

			// Set up the mesh
			weaponModel = pools[weapon.Type].Fetch();

			// The mesh may come back from an earlier weapon. DoUpdate overwrites its health
			// parameter every frame.
			addMesh(weaponModel);
		}

		/// <summary>
		/// DoUpdate
		/// </summary>
		protected override void DoUpdate()
		{
			// Health fraction for the shader, e.g. 30 of 120 gives 0.25.
			weaponModel.FirstMaterial.FloatParameters[0] = attachable.Health / (float)attachable.MaxHealth;

			base.DoUpdate();
		}

		/// <summary>
		/// Put the resources of this object for futuro use
		/// </summary>
		public override void Release()
		{
			// Clearing weapon makes later calls do nothing, so the same mesh is never inserted
			// into the pool twice.
			if (weapon != null)
			{
				pools[weapon.Type].Insert(weaponModel);
				weapon = null;
				weaponModel = null;
			}
		}

		/// <summary>
		/// Creator handed to each pool. Create returns the mesh of the model definition loaded from
		/// path.
		/// </summary>
		private class ModelPool : ICreator<Mesh>
		{
			private string path;

			public ModelPool(string path)
			{
				this.path = path;
			}

			public Mesh Create()
			{
				return ModelLoader.LoadModelDefinition(path).Mesh;
			}
		}
	}
}

using Microsoft.Xna.Framework;

using Quasar;
using Quasar.GameUtils.Logic;

using InfinityDanger.Logic.Boss;
using InfinityDanger.Logic;
using Quasar.Global;


namespace InfinityDanger.Items.Game
{
	/// <summary>
	/// Item associated to an attachable element
	/// </summary>
	class AttachableItem : RenderItem
	{
		protected Attachable attachable;
		protected Stage stage;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="stage">Stage</param>
		/// <param name="attachable">Attachable</param>
		public AttachableItem(Stage stage, Attachable attachable)
		{
			this.stage = stage;
			this.attachable = attachable;
		}

		/// <summary>
		/// Do update
		/// To be overloaded
		/// </summary>
		protected override void DoUpdate()
		{
			// Dead attachables are hidden but keep being updated.
			Visible = attachable.IsAlive;

			// Only attached items follow their attachable. Detached ones keep their last
			// transform.
			if (attachable.AttachedPoint != null)
			{
				// Move the object
				Matrix3 relative = attachable.RelativeTransform;
				// The 2D relative translation goes through the stage into world space, and the 2D
				// rotation becomes a turn about Y.
				transform.Translation = stage.WorldPosition(relative.Translation);
				transform.Rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitY, relative.Rotation);
			}

			base.DoUpdate();
		}

		/// <summary>
		/// Factory function to get an Attachable's item
		/// </summary>
		/// <param name="stage">Stage</param>
		/// <param name="a">Attachable</param>
		/// <returns>Attachable's item</returns>
		public static AttachableItem GetAttachableItem(Stage stage, Attachable a)
		{
			if (a is Piece)
				return new PieceItem(stage, a as Piece);

			if (a is Weapon)
				return new WeaponItem(stage, a as Weapon);

			// Attachables that are neither Piece nor Weapon get null, so callers must handle it.
			return null;
		}

		/// <summary>
		/// Release all the resources of this item
		/// </summary>
		public virtual void Release()
		{

		}
	}
}

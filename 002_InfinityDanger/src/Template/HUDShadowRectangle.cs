using Microsoft.Xna.Framework;
using Quasar.Meshes;
using Quasar.Textures;


namespace InfinityDanger.Template
{
	/// <summary>
	/// Specialized bordered rectangle providing HUD Shadow objects
	/// </summary>
	public class HUDShadowRectangle : BorderedRectangle
	{
		/// <summary>
		/// Size of the border of the shadows
		/// </summary>
		public const float BORDER_SIZE = 25;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="size">Size to set</param>
		public HUDShadowRectangle(Vector2 size) : base(TextureManager.Textures["HUD/HUDShadow"], new Vector2(size.X + BORDER_SIZE, size.Y + BORDER_SIZE), new float[] { BORDER_SIZE, BORDER_SIZE, BORDER_SIZE, BORDER_SIZE })
		{

		}
	}
}

using System;

using Microsoft.Xna.Framework;

using Quasar;
using Quasar.GameUtils.Template;
using Quasar.GUI;
using Quasar.GUI.Controls.GroupControls;
using Quasar.GUI.Elements;
using Quasar.Meshes;
using Quasar.Meshes.Text;
using Quasar.Global;
using Quasar.Textures;



namespace InfinityDanger.Template
{
    
	/// <summary>
	/// Item representing a button from a menu
	/// </summary>
	public class MenuButtonItem : RenderItem, GroupControlElement
	{
		// Control
		private Button button;

		// Mesh of the text itself
		protected TextMesh text;

		// Background rectangle
		protected Sized2DRectangleMesh bRectangle;

		/// <summary>
		/// Child that holds both background and text, so translating it slides them together while
		/// this item keeps its own transform.
		/// </summary>
		private RenderItem textItem;

		private float xOffset;
		
	
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="button">Button to represent</param>
		public MenuButtonItem(Button button)
		{
			// Set up the text mesh
			text = new TextMesh(ExtendedGameTemplate.MenuFont, new TextDrawProperties(1, new Vector2(0, 0), HorizontalAlignment.CENTER), 30, false);
			text.Offset = new Vector2(-5, 3);
			text.Text = button.Text;
			text.Scale = 0.7f;

			textItem = new RenderItem();
			// The focus slide moves only this child; the -15° tilt set below stays on the outer
			// item.
			this.addChild(textItem);

			// Set up the background rectangle
			bRectangle = new Sized2DRectangleMesh(new Vector2(340.0f, 85.0f), TextureManager.Textures["GUI/ButtonBG"]);
			bRectangle.Offset = new Vector2(-150, 0);
		
			// Two layers: first the background, then the box containing the text
			textItem.addMesh(bRectangle);
			textItem.addMesh(text);

			this.button = button;
			// Register the events that interest us
			button.OnInteraction += OnInteraction;
			// When the button is removed, this item detaches itself from its parent. Dispose
			// unsubscribes both handlers.
			button.OnRemoved += OnRemoved;

			// Tilts every menu button 15 degrees about the vertical axis.
			this.Transform.Rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitY, MathHelper.ToRadians(-15));
		}

		/// <summary>
		/// Called when the button is removed
		/// </summary>
		/// <param name="c">Button removed</param>
		private void OnRemoved(Control c)
		{
			if (this.Parent != null)
				this.Parent.removeChild(this);
		}

		/// <summary>
		/// Called when the button is pulsed
		/// </summary>
		/// <param name="buttonPressed">Button that has been pressed</param>
		/// <param name="whoPressed">Player who has pressed the button</param>
		protected virtual void OnInteraction(Button buttonPressed, PlayerIndex whoPressed)
		{
			GameTemplate.InteractionAudio.Start();
		}

		/// <summary>
		/// How to update it
		/// </summary>
		protected override void DoUpdate()
		{
			if(button.Focused)
			{
				// While focused, the text pulses between orange (255,200,50) and white. |sin(3t)|
				// repeats every π/3 ≈ 1.05 s.
				text.FirstMaterial.Diffuse = Vector3.Lerp(GameMath.RGBToVector(255, 200, 50), Vector3.One, (float)Math.Abs(Math.Sin(3.0f * Timer.DefaultTimer.TotalTimeSeconds)));
				// Eases the focused button 50 units to the left, and back to 0 once focus is lost.
				xOffset = GameMath.Damping(xOffset, -50.0f, 0.9f);
			}
			else
			{
				text.FirstMaterial.Diffuse = GameMath.RGBToVector(0, 255, 255);
				xOffset = GameMath.Damping(xOffset, 0, 0.9f);
			}

			// The background copies the text colour, so it pulses and turns cyan along with the
			// text.
			bRectangle.FirstMaterial.Diffuse = text.FirstMaterial.Diffuse;
			textItem.Transform.Translation = new Vector3(xOffset, 0, 0);

			base.DoUpdate();
		}

		#region IGroupControlElement Members

		/// <summary>
		/// Return the element itself
		/// </summary>
		public Element Element
		{
			get { return this; }
		}

		#endregion

		/// <summary>
		/// Height of the button
		/// </summary>
		public float Height
		{
			// Fixed value, independent of the 85-unit background or the text size.
			get { return 50.0f; }
		}

		/// <summary>
		/// Disposing
		/// </summary>
		public override void Dispose()
		{
			// Dispose clears button afterwards, so a second call skips unsubscribing.
			if (button != null)
			{
				button.OnInteraction -= OnInteraction;
				button.OnRemoved -= OnRemoved;
			}

			button = null;

			base.Dispose();
		}
	}
}

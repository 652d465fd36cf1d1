/*
 * Persists the HUD tip counter in a "Game" config section: Gather copies TipItem.NextTip into the
 * integer item, and Apply writes the stored value back after the base apply.
 */
using Quasar.GameUtils.Config;
namespace InfinityDanger.Config
{
	public class GameConfigSection : ConfigSection
	{
		private const string GAME = "Game";

		private const string NEXT_TIP = "Next_Tip";

		public GameConfigSection()
			: base(GAME)
		{
			// The item starts at 0, so the tip counter is 0 until a stored value is applied.
			AddItem(ConfigParameter.CreateIntParameter(NEXT_TIP, 0));
		}

		protected override void Gather()
		{
			GetItem<int>(NEXT_TIP).Value = Items.Game.HUD.TipItem.NextTip;
		}

		public override void Apply()
		{
			base.Apply();
			Items.Game.HUD.TipItem.NextTip = GetItem<int>(NEXT_TIP).Value;
		}
	}
}

/*
 * Builds the how-to-play list from 17 translated tips, keys TIP_0 through TIP_16, each with an
 * empty second string, then calls OnChange once the list is filled.
 */
using Quasar.GameUtils.Sections;
using Quasar.GameUtils.Template;
using Quasar.GUI.Controls;
using Quasar.GUI.Controls.GroupControls;
using Quasar.Language;
using InfinityDanger.Template;

namespace InfinityDanger.Sections
{
	internal class HowToPlaySection : Quasar.GameUtils.Sections.HowToPlaySection
	{
		public HowToPlaySection(int previousSectionId)
			: base(previousSectionId, ExtendedGameTemplate.Template)
		{
			for (int i = 0; i < 17; i++)
			{
				howToPlay.AddItem(LanguageExtender.Translate("TIP_" + i.ToString()),
					"");
			}
			OnChange();
		}
	}
}

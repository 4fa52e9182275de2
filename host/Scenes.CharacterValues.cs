// The values the rune and soul item screens show that their windows hand on: the upgrade's main options now and after and
// the potions left, the smelting's options, the windows' grade icons, and the rune and soul item tooltips that a viewer's
// slot tap opens (FindObjectManager finds them by name), and the books' "new" badges.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The rune upgrade's and smelting's option panels and grade icons.</summary>
		static void RuneValues(EquipUpgradeContain _upgrade, EquipmentSmeltingWindow _smelting)
		{
			// The upgrade's two main option rows now and after (each next row's labels sorted), the potions left after an
			// upgrade that used one (its labels sorted), the rune's grade.
			EquipUpgradeMainOption _mainOption = FillArrays(Add<EquipUpgradeMainOption>(_upgrade._objectMainOption), 2);
			Sprites(_mainOption._objectCurrentIcon);
			Sprites(_mainOption._objectNextIcon);
			System.Array.ForEach(_mainOption._objectNextMain, _next => Fill(Add<ChildLabelSort>(_next)));
			Fill(Add<ChildLabelSort>(Fill(Add<EquipUpgradeUsePromote>(_upgrade._objectUsePromote)).gameObject));
			RuneGradeIcon(_upgrade._objectRuneGradeMainIcon).gameObject.SetActive(true);
			// The smelting's two main option rows and its sub line (sorted), the rune's grade.
			EquipSmeltingOption _option = FillArrays(Add<EquipSmeltingOption>(_smelting._objectOption));
			Activate(_option);
			Sprites(_option._objectMainIcon);
			Labels(_option._objectSub);
			Fill(Add<ChildLabelSort>(_option.gameObject));
			RuneGradeIcon(_smelting._objectRuneGradeMainIcon).gameObject.SetActive(true);
		}

		/// <summary>A book's "new" badge (DictionaryNewIcon): its title's image and text.</summary>
		static GameObject NewIcon(GameObject _badge)
		{
			DictionaryNewIcon _icon = Fill(Add<DictionaryNewIcon>(_badge));
			Sprites(_icon._NewCharicon);
			Labels(_icon._NewCharlabel);
			return _badge;
		}

		/// <summary>The rune and soul item tooltips of the scene being built (each closed by its own close, as a window's back key).</summary>
		static void ValueTooltips()
		{
			EquipmentTooltip _equipTooltip = AddChild<EquipmentTooltip>(s_modals, "EquipmentTooltip", false);
			Fill(Add<ChildLabelSort>(_equipTooltip._objectTilteSort));
			RuneStat(_equipTooltip._objectStat);
			Found(_equipTooltip.gameObject);
			SoulItemTooltip _soulTooltip = AddChild<SoulItemTooltip>(s_modals, "SoulItemTooltip", false);
			SoulItemStat(_soulTooltip._objectStat);
			Found(_soulTooltip.gameObject);
		}
	}
}

// The prefabs the character, soul item and equipment windows load: the viewers (with their small
// menus), the focus effect, and the pooled grid rows and target items of the inventories.
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterCharacters()
		{
			Kit.Fill(Resource("Prefabs/ViewerGUI/CharacterDetailViewer").AddComponent<CharDetailViewer>());
			Kit.Fill(Resource("Prefabs/ViewerGUI/CharacterViewer").AddComponent<CharacterViewer>());

			GameObject _soulItemViewer = Resource("Prefabs/ViewerGUI/SoulItemViewer");
			SoulItemViewer _soulViewer = Kit.Fill(_soulItemViewer.AddComponent<SoulItemViewer>());
			_soulViewer._objectSoulItemSmallMenu = Part<SoulItemViewerSmallMenu>(_soulItemViewer, "SoulItemSmallMenu").gameObject;
			_soulViewer._objectSoulItemSmallMenu.SetActive(false);

			GameObject _equipViewer = Resource("Prefabs/ViewerGUI/EquipmentViewer");
			EquipmentViewer _viewer = Kit.Fill(_equipViewer.AddComponent<EquipmentViewer>());
			_viewer._stringWindowLine = new[] { string.Empty };
			_viewer._objectEquipmentSmallMenu = Part<CharEquipmentSmallMenu>(_equipViewer, "EquipmentSmallMenu").gameObject;
			_viewer._objectEquipmentSmallMenu.SetActive(false);

			Resource("Prefabs/Effect/EquipFocus_eff");
			Kit.Fill(Resource("Prefabs/CharUpgrade/CharLevelupTargetGridItem").AddComponent<CharLevelupTargetGridItem>());
			Kit.Fill(Resource("Prefabs/CharEquipmentWindow/EquipGrowthupTargetGridItem").AddComponent<EquipGrowthupTargetGridItem>());
			Kit.Fill(Resource("Prefabs/SoulItemWindow/SoulItemLevelupTargetGridItem").AddComponent<SoulItemLevelupTargetGridItem>());

			// Pooled grid rows: the inventories take each row's GridItemListOut (items are the player's taps' targets).
			foreach (string _row in new[] { "Prefabs/CharEquipmentWindow/EquipGridItem_x4", "Prefabs/CharEquipmentWindow/EquipGridItem_x3",
				"Prefabs/CharEquipmentWindow/EquipGrowthupGridItem_x4", "Prefabs/CharEquipmentWindow/EquipEnchantGridItem_x6",
				"Prefabs/ManagerGUI/CharGridItem_x3", "Prefabs/ManagerGUI/SoulItemGridItem_x3", "Prefabs/SoulItemWindow/SoulItemLevelupGridItem_x4" })
			{
				Kit.Fill(Resource(_row).AddComponent<GridItemListOut>());
			}
		}
	}
}

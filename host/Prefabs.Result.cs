// The result's prefabs: the battle log's row.
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		/// <summary>
		/// The battle log's row (BattleLogItem), a part a tab (BattleLogTabType's order: characters, total, formation, equipment),
		/// each with its two sides' infos (the total's and formation's shown, as they take their values each row); the total's asks its row for the guide (OnClickSendHowToStrongerGroupCode) and sorts its labels.
		/// </summary>
		static void BattleLogItemPrefab()
		{
			GameObject _row = Resource("Prefabs/BattleLogWindowGUI/BattleLogItem");
			BattleLogItem _item = _row.AddComponent<BattleLogItem>();
			BattleLogCharItem _char = Part<BattleLogCharItem>(_row, "CharItem");
			Kit.Sprites(Kit.Fill(_char._objectBlueInfo.AddComponent<BattleLogCharItemInfo>())._objectCharIcon, Kit.Fill(_char._objectRedInfo.AddComponent<BattleLogCharItemInfo>())._objectCharIcon);
			BattleLogTotalItem _total = Part<BattleLogTotalItem>(_row, "TotalItem");
			_total._objectParent = _row;
			Kit.Fill(_total.gameObject.AddComponent<ChildLabelSort>());
			Kit.Fill(_total._objectBlueInfo.AddComponent<BattleLogTotalItemInfo>());
			Kit.Fill(_total._objectRedInfo.AddComponent<BattleLogTotalItemInfo>());
			BattleLogFormationItem _formation = Part<BattleLogFormationItem>(_row, "FormationItem");
			Kit.Fill(_formation._objectBlueInfo.AddComponent<BattleLogFormationItemInfo>());
			Kit.Fill(_formation._objectRedInfo.AddComponent<BattleLogFormationItemInfo>());
			BattleLogEquipItem _equip = Part<BattleLogEquipItem>(_row, "EquipItem");
			Kit.Sprites(Kit.Fill(_equip._objectBlueInfo.AddComponent<BattleLogEquipItemInfo>())._objectCharIcon, Kit.Fill(_equip._objectRedInfo.AddComponent<BattleLogEquipItemInfo>())._objectCharIcon);
			foreach (GameObject _info in new[] { _total._objectBlueInfo, _total._objectRedInfo, _formation._objectBlueInfo, _formation._objectRedInfo })
			{
				_info.SetActive(true);
			}
			_item._objectLogTypeItem = new[] { _char.gameObject, _total.gameObject, _formation.gameObject, _equip.gameObject };
		}
	}
}

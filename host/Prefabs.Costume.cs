// The costume shop's rows: each row prefab ("CostumeShopGridItem_x4", registered with the shop's) holds its four
// cells (CostumeShopGridItem), whose tap shows the cell's costume in the shop's viewer.
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterCostume()
		{
			GameObject _row = (GameObject)Resources.Load("Prefabs/CostumeInven/CostumeShopGridItem_x4");
			GameObject[] _cells = new GameObject[4];
			for (int i = 0; i < _cells.Length; i++)
			{
				CostumeShopGridItem _cell = Part<CostumeShopGridItem>(_row, "CostumeShopGridItem" + i);
				Kit.Sprites(_cell._objectCharIcon, _cell._costumeSpecialMark);
				Kit.Labels(_cell._costumeName, _cell._costumeTime, _cell._objectKeepBackground);
				_cells[i] = _cell.gameObject;
			}
			_row.GetComponent<GridItemListOut>()._itemList = _cells;
		}
	}
}

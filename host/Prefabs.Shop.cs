// The shop's, missions' and festivals' prefabs (issue 19).
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterShop()
		{
			Kit.Fill(Resource("Prefabs/ShopGUI/ShopGridItem").AddComponent<ShopGridItem>());
			// The goods viewers a shop grid item shows its goods in (by element type).
			foreach (string _viewer in new[] { "CharacterViewer", "EquipmentViewer", "RandomBoxViewer", "ResourcesViewer", "CurrencyViewer", "CostumeViewer", "SoulItemViewer" })
			{
				Resource("Prefabs/ViewerGUI/" + _viewer);
			}
		}
	}
}

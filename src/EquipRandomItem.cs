using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This example script demonstrates how pre-created items can be given to the player's inventory.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Get the list of pre-made items
		List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		// The int overload of Random.Range excludes 12, giving quality 0–11.
		int itemRange = 12;

		// Pick a random item
		int index = Random.Range(0, items.Count);
		InvBaseItem template = items[index];

		// Create a new item using the selected template
		InvGameItem item = new InvGameItem(index, template);

		item.quality = (InvGameItem.Quality)Random.Range(0, itemRange);
		item.itemLevel = NGUITools.RandomRange(template.minItemLevel, template.maxItemLevel);

		// Make it presently equipped
		equipment.Equip(item);
	}
}

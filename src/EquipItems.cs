/*
 * On Start, builds an item for each configured ID with a random quality and a level inside the
 * template's range, equips it on this object's InvEquipment, adding one if needed, then removes
 * this component so the work runs once.
 */
using UnityEngine;

/// <summary>
/// This example script demonstrates pre-created items being added to the player's equipment.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment equipment = GetComponent<InvEquipment>();

			if (equipment == null)
			{
				equipment = gameObject.AddComponent<InvEquipment>();
			}

			// Random.Range with ints excludes the upper bound, so quality is picked from 0 to 11.
			int itemRange = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem template = InvDatabase.FindByID(id);

				if (template != null)
				{
					InvGameItem item = new InvGameItem(id, template);
					item.quality = (InvGameItem.Quality)Random.Range(0, itemRange);
					item.itemLevel = NGUITools.RandomRange(template.minItemLevel, template.maxItemLevel);
					equipment.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		// Runs even with no IDs and removes only this component.
		Destroy(this);
	}
}

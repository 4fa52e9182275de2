// The lobby deck batch's prefabs: the set icon and the set effect that the deck-set widget shows when the
// placed characters form a set (GameEffectWidget), the set icon also in the ready window's set list.
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		/// <summary>Called by Register.</summary>
		static void RegisterDeck()
		{
			// Its back is a sprite (flipped for the red team) that takes the set's image.
			DeckSetIcon _setIcon = Kit.Fill(Resource("Prefabs/Icon/DeckSetIcon").AddComponent<DeckSetIcon>());
			Kit.Sprites(_setIcon._objectBack);
			// Its tap sends the set list its set's code (SetUniqueIndex), which shows that set's effect and tooltip.
			_setIcon.gameObject.AddComponent<IconSelectTrigger>();
			Resource("Prefabs/Effect/Set_effect");
		}
	}
}

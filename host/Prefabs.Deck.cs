// The lobby deck batch's prefabs: the set icon and the set effect that the deck-set widget shows when the
// placed characters form a set (GameEffectWidget).
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		/// <summary>Called by Register.</summary>
		static void RegisterDeck()
		{
			Kit.Fill(Resource("Prefabs/Icon/DeckSetIcon").AddComponent<DeckSetIcon>());
			Resource("Prefabs/Effect/Set_effect");
		}
	}
}

/*
 * Fills the user's tournament summary from ArenaTournamentManager.ArenaTournamentInfo. Rating,
 * rank and first group index each replace "@" in a local text template, and the layout is sorted
 * again after rank and rating change.
 */
using UnityEngine;

public class ArenaTournamentPlayerInfoContain : MonoBehaviour
{
	public GameObject _objectInfo;
	public GameObject _objectRank;
	public GameObject _objectRating;
	public GameObject _objectSort;

	private void SetData()
	{
		ArenaTournamentInfo tournamentInfo = ArenaTournamentManager.ArenaTournamentInfo;
		_objectRating.SendMessage("SetText", LocalTextData.GetLocalText(1888).Replace("@", tournamentInfo.PlayerRating.ToString()));
		_objectRank.SendMessage("SetText", LocalTextData.GetLocalText(3073).Replace("@", tournamentInfo.PlayerRank.ToString()));
		_objectSort.SendMessage("Sort");
		_objectInfo.SendMessage("SetText", LocalTextData.GetLocalText(1886).Replace("@", tournamentInfo.FirstGroupIndex.ToString()));
	}
}

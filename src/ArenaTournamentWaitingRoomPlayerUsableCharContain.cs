/*
 * Builds a grid of usable character icons and fills it with a player's previous usable characters,
 * strongest attack first. Awake makes one icon per allowed registered character, laid out in rows
 * of _usableCharIconMaxWidth. SetData shows the sorted characters in the first icons and clears
 * the rest, or hides every icon and shows the empty message when the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaTournamentWaitingRoomPlayerUsableCharContain : MonoBehaviour 
{
	public GameObject _objectEmptyMessage;
	public float _usableCharIconGap = 65.0f;
	public int _usableCharIconMaxWidth = 5;
	public Transform _transformUsableChar;
	public TeamType _teamType = TeamType.TEAM_BLUE;

	private List<GameObject> _usableCharIconList = new List<GameObject>();
	
	private void Awake()
	{
		int _maxRegisterCount = ArenaBattleInfoData.Info._maxRegisterCharCount;

		for (int i = 0; i < _maxRegisterCount; i++)
		{
			GameObject _object = (GameObject)Instantiate(Resources.Load("Prefabs/ArenaGUI/ArenaUsableCharIcon", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			Transform _objectTransform =  _object.transform;
			_objectTransform.parent = _transformUsableChar;
			_objectTransform.localScale = Vector3.one;
			// Grid position from the index: with gap 65 and width 5, i=7 is column 2 and row 1,
			// giving (130, -65).
			_objectTransform.localPosition = new Vector3(_usableCharIconGap * (i % _usableCharIconMaxWidth), -_usableCharIconGap * (i / _usableCharIconMaxWidth), 0);
			_object.SendMessage("SetEmpty");
			
			_usableCharIconList.Add(_object);
		}
	}

	private void SetData(ArenaTournamentPlayerInfo _playerInfo)
	{
		List<SimpleBattleData> _usableCharList = _playerInfo.GetPrevUsableCharList();
		
		if (_usableCharList.Count > 0)
		{
			// Sorted in descending order, because y is compared with x. This sorts the list
			// returned by GetPrevUsableCharList in place.
			_usableCharList.Sort((x, y) => SortUtil.GetSortScore(y, CharSortType.CIST_ATTACK).CompareTo(SortUtil.GetSortScore(x, CharSortType.CIST_ATTACK)));
			_objectEmptyMessage.SetActive(false);

			// Every icon is turned back on, since an earlier empty list may have hidden them.
			// Characters beyond the icon count are not shown.
			for (int i = 0, max = _usableCharIconList.Count; i < max; i++)
			{
				_usableCharIconList[i].SetActive(true);

				if(i < _usableCharList.Count)
				{
					_usableCharIconList[i].SendMessage("SetTeamType", _teamType);
					_usableCharIconList[i].SendMessage("SetCharIcon", _usableCharList[i]);

					// Red team icons also get SetCharRotate.
					if (_teamType == TeamType.TEAM_RED)
					{
						_usableCharIconList[i].SendMessage("SetCharRotate");
					}
				}
				else
				{
					_usableCharIconList[i].SendMessage("SetEmpty");
				}
			}
		}
		else
		{
			for (int i = 0, max = _usableCharIconList.Count; i < max; i++)
			{
				_usableCharIconList[i].SetActive(false);
			}

			_objectEmptyMessage.SetActive(true);
		}
	}
}

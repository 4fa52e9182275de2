/*
 * One score tier row. Awake creates one icon from a prefab for each non-empty name in the 21-slot
 * table (slots 1, 2, 5 and 7), all hidden. SetData hides every active icon, writes the title with
 * the goal score, and shows the icon that matches the reward type. It then sets the focus and
 * received markers from the state. The reward data is kept so OnSelectTrigger can open a viewer
 * for its type, code and count.
 */
using UnityEngine;

public class DevilCastleScoreRewardInfoItem : MonoBehaviour {

	public GameObject _objectTitle;
	public GameObject _objectFocus;
	public GameObject _objectGetIcon;

	public Transform _transformIconPos;

	private DevilCastleScoreRewardData _rewardData;
	/// <summary>
	/// Slot indices match _stringIconName. A slot stays null where its name is empty.
	/// </summary>
	private GameObject[] _objectIconList = new GameObject[21];
	private string[] _stringIconName = new string[]{
		string.Empty,
		"CharIcon",
		"EquipIcon",
		string.Empty,
		string.Empty,
		"ItemIcon",
		string.Empty,
		"CurrencyIcon",
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty
	};

	private void Awake()
	{
		for(int i = 0; i < 21; i++)
		{
			if(string.IsNullOrEmpty(_stringIconName[i]))
			{
				continue;
			}

			_objectIconList[i] = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[i], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;

			Transform _objectTransform = _objectIconList[i].transform;

			_objectTransform.parent = _transformIconPos;
			_objectTransform.localScale = Vector3.one;
			_objectTransform.localPosition = Vector3.zero;
			_objectIconList[i].SetActive(false);
		}
	}

	private void SetData(DevilCastleScoreRewardData _data)
	{
		_rewardData = _data;

		for(int i = 0; i < 21; i++)
		{
			if(_objectIconList[i] == null)
			{
				continue;
			}

			// Only active icons are turned off, so a new SetData starts with every icon hidden.
			if(!_objectIconList[i].activeInHierarchy)
			{
				continue;
			}

			_objectIconList[i].SetActive(false);
		}

		SetTitle (_data._goalScore);
		SetIcon(_data._type, _data._code, _data._count);
		SetState (_data._state);
	}

	private void SetTitle(int _goalScore)
	{
		// The "@" in the text template is replaced with the goal score. For example, a goal of 200
		// puts "200" there.
		_objectTitle.SendMessage ("SetText", LocalTextData.GetLocalText (3137).Replace ("@", _goalScore.ToString ()));
	}

	private void SetIcon(int _type, int _code, int _count)
	{
		// Type 6 uses slot 5 (ItemIcon), filled from resource data and shown only when the code is
		// found. The listed types use slot 7 (CurrencyIcon). Any other type leaves every icon
		// hidden.
		switch (_type) {
		case 6:
			ResourcesBasic _resourcesBasic = ResourcesData.GetResourcesBasicByCode(_code);

			if(_resourcesBasic != null)
			{
				_objectIconList[5].SetActive(true);
				_objectIconList[5].SendMessage("SetEventTrigger", gameObject);
				_objectIconList[5].SendMessage("SetResourcesInvenBasic", _resourcesBasic);
				_objectIconList[5].SendMessage("SetItemCount", _count);
			}
			break;
		case 4:
		case 7:
		case 8:
		case 9:
		case 10:
		case 11:
		case 12:
		case 13:
		case 14:
		case 17:
		case 18:
			
			_objectIconList[7].SetActive(true);
			_objectIconList[7].SendMessage("SetEventTrigger", gameObject);
			_objectIconList[7].SendMessage("SetCurrencyIcon", new CurrencyIconData(_type, _count));
			_objectIconList[7].SendMessage("SetItemCount", _count);
			break;
		}
	}

	private void SetState(DevilCastleScoreRewardState _state)
	{
		// NORMAL shows neither marker, GET_READY shows the focus only, and ALREADY_GET shows the
		// received icon only.
		switch (_state) {

		case DevilCastleScoreRewardState.DCSRS_NORMAL:

			_objectFocus.SetActive(false);
			_objectGetIcon.SetActive(false);
			break;

		case DevilCastleScoreRewardState.DCSRS_GET_READY:

			_objectFocus.SetActive(true);
			_objectGetIcon.SetActive(false);
			break;

		case DevilCastleScoreRewardState.DCSRS_ALREADY_GET:

			_objectFocus.SetActive(false);
			_objectGetIcon.SetActive(true);
			break;
		}
	}

	private void OnSelectTrigger(uint _index)
	{
		if (FindObjectManager.instance != null) {
			
			// The viewer is opened with the type, code and count stored by the last SetData.
			FindObjectManager.instance.SetViewer(new ViewerCardInfo(_rewardData._type, _rewardData._code, _rewardData._count, 0, 0, null, null, "OnCompleteClose", false, 0));
		}
	}
}

/*
 * Shows one week's banned characters. Awake creates a CharIcon under each slot transform. SetData
 * picks one ban list from NewStarDuelManager.BanCharDataList, indexed by the integer value of a
 * NewStarDuelBanListCondition. It then sends the icon setup messages to one slot per list entry.
 */
using UnityEngine;

public class NewStarDuelBanCharWidget : MonoBehaviour
{
	public Transform[] _transformCharIcons;
	private GameObject[] _objectCharIcons;
	private NewStarDuelCharBanData _banCharData;

	void Awake()
	{
		_objectCharIcons = new GameObject[_transformCharIcons.Length];

		for (int i = 0, _max = _transformCharIcons.Length; i < _max; i++)
		{
			GameObject _object = Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
			Transform _tranform = _object.transform;
			_tranform.parent = _transformCharIcons[i];
			_tranform.localScale = Vector3.one;
			_tranform.localPosition = Vector3.zero;
			_objectCharIcons[i] = _object;
		}
	}

	private void SetData()
	{
		NewStarDuelBanListCondition _type = NewStarDuelBanListCondition.NSDBLT_CURRENT;
		// When the week state equals NSDBLT_CURRENT, the next-week list is shown instead of the
		// current one.
		if (GlobalDateManager.GetNewStarDuelWeekState() == (int) NewStarDuelBanListCondition.NSDBLT_CURRENT)
			_type = NewStarDuelBanListCondition.NSDBLT_NEXT_WEEK;

		_banCharData = NewStarDuelManager.BanCharDataList[(int)_type];

		// A list longer than the slot count is not drawn at all rather than cut short.
		if (_banCharData.BanCharList.Count > _objectCharIcons.Length)
			return;

		// Loops over the listed entries, each drawn in its own icon slot.
		for (int i = 0, _max = _banCharData.BanCharList.Count; i < _max; i++)
		{
			// An entry whose code finds no CharBasic leaves its slot untouched, but later entries
			// keep their own index.
			CharBasic _charBasic = CharInfoData.GetCharBasicByUniqueCode(_banCharData.BanCharList[i]);
			if (_charBasic != null)
			{
				_objectCharIcons[i].SetActive(true);
				_objectCharIcons[i].SendMessage("SetStar", _charBasic);
				_objectCharIcons[i].SendMessage("SetCharPath", _charBasic.GetCharDesignBasic(0)._uiIconImageName);
				_objectCharIcons[i].SendMessage("SetCharType", _charBasic._type);
				_objectCharIcons[i].SendMessage("DisableLevel");
			}
		}
	}
}

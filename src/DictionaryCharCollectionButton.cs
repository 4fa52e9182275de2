/*
 * Shows a character's collection reward progress as coloured "count/max" text with an issue
 * marker, and sends clicks to the owner object to open the reward window.
 */
using UnityEngine;

public class DictionaryCharCollectionButton : MonoBehaviour {

	public GameObject _objectOwner;
	public GameObject _objectIssue;
	public GameObject _objectShadow;
	public GameObject _objectProgress;

	CharDictionaryBasic _charDictionaryBasic;

	public string _strEmptyColorBBCode = "[C85050]";
	public string _strProgressColorBBCode = "[00B4FF]";
	public string _strCompleteColorBBCode = "[00FF00]";

	public void OnClickDictionaryReward()
	{
		if (_charDictionaryBasic != null)
		{
			_objectOwner.SendMessage("OpenDictionaryRewardWindow", _charDictionaryBasic);
		}
	}

	void SetButton(CharDictionaryBasic _charDictionaryBasic)
	{
		this._charDictionaryBasic = _charDictionaryBasic;

		bool _isIssue = false;
		string _strProgress = string.Empty;

		int _maxCount = CharDictionaryData.GetTotalRewardCount(
			_charDictionaryBasic._rewardGroupCode);


		// Characters without rewards get a shadow, a disabled collider and grey "0/0" text, and
		// their issue marker stays off.
		if (_maxCount != 0)
		{
			_objectShadow.SetActive(false);
			gameObject.SendMessage("SetColliderEnable", true);

			int _progressCount = 0;

			int _rewardState =
				CharInvenManager.GetCollectionCharRewardState(_charDictionaryBasic._code / 10);

			// A state of -1 means no progress. Otherwise two states share one step: state 0 gives
			// progress 1 with the marker shown, state 1 gives progress 1 without it, and state 4
			// gives progress 3 with it.
			if (_rewardState > -1)
			{
				_progressCount = (_rewardState / 2) + 1;
				_isIssue = ((_rewardState % 2) == 0);
			}

			// NGUI-style colour codes: the count uses the progress colour once above zero, "[-]"
			// ends that colour, and the maximum is shown in the complete colour.
			_strProgress = string.Format("{0}{1}[-]/{2}{3}",
				_progressCount != 0 ? _strProgressColorBBCode : _strEmptyColorBBCode,
				_progressCount,
				_strCompleteColorBBCode, _maxCount);
		}
		else
		{
			_objectShadow.SetActive(true);
			gameObject.SendMessage("SetColliderEnable", false);

			_strProgress = string.Format("{0}{1}[-]/{2}{3}",
				_strEmptyColorBBCode, 0,
				_strEmptyColorBBCode, _maxCount);
		}

		_objectProgress.SendMessage("SetText", _strProgress);

		_objectIssue.SetActive(_isIssue);
	}
}

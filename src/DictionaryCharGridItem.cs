/*
 * One cell of the character dictionary grid. Awake creates a hidden icon child. SetDictionaryBasic
 * shows the icon, dimmed when the character is not collected, then sets the name colour and the
 * new label, and hands the entry to the story and collection buttons. Clicks and requests from the
 * child buttons go to the event trigger set by SetEventTrigger, but only while it is active in the
 * hierarchy.
 */
using UnityEngine;

public class DictionaryCharGridItem : MonoBehaviour {

	public GameObject _objectCharName;
	public GameObject _objectNewChar;
	public GameObject _objectCollectionButton;
	public GameObject _objectStoryButton;

	public Vector3 _charIconPos;
	public Vector3 _charIconScale;

	public Color[] _colorNormalChar;
	public Color[] _colorAwakeChar;
	public Color[] _colorAwakenCompletChar;

	public Color _disableColorA;

	GameObject _objectCharIcon;

	CharBasic _charBasic;

	GameObject _objectEventTrigger;

	void Awake()
	{
		Transform _transform = transform;

		// The icon is placed with the inspector's position and scale, not the parent's origin.
		_objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;

		Transform _tempTransform = _objectCharIcon.transform;

		_tempTransform.parent = _transform;
		_tempTransform.localScale = _charIconScale;
		_tempTransform.localPosition = _charIconPos;

		_objectCharIcon.SetActive(false);
	}

	void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}

	void SetDictionaryBasic(CharDictionaryBasic _dicBasic)
	{
		_charBasic = _dicBasic._charBasic;

		_objectCharIcon.SetActive(true);
		_objectCharIcon.SendMessage("OnColliderEnabled", false);
		_objectCharIcon.SendMessage("DisableLevel");

		//해당 code를 가지고 있을 경우
		if (CharInvenManager.IsCollection(_charBasic._code / 10))
		{
			// The icon is shown undimmed for a collected code, using the same code/10 grouping as
			// the collection button.
			_objectCharIcon.SendMessage("SetDisable", false);
		}
		//해당 code를 가지고 있지 않을 경우
		else
		{
			_objectCharIcon.SendMessage("SetDisable", true);
		}

		_objectCharIcon.SendMessage("SetStar", _charBasic);
		// Design 0 is used, so the grid always shows the default costume.
		_objectCharIcon.SendMessage("SetCharPath", 
			_charBasic.GetCharDesignBasic(0)._uiIconImageName);
		_objectCharIcon.SendMessage("SetCharType", _charBasic._type);
		
		SetCharName();

		NewTitleDictionaryBasic _newTitleDictionaryBasic = 
			CharDictionaryData.GetDicinaryItemNewCharLabel(_dicBasic);

		// The new label appears only for a found title with a nonzero title code.
		if (_newTitleDictionaryBasic != null
			&& _newTitleDictionaryBasic._titleCode != 0)
		{
			_objectNewChar.SetActive(true);
			_objectNewChar.SendMessage("SetTitleCodeObject", _newTitleDictionaryBasic);
		}
		else
		{
			_objectNewChar.SetActive(false);
		}

		_objectStoryButton.SendMessage("SetButton", _dicBasic);
		_objectCollectionButton.SendMessage("SetButton", _dicBasic);
	}

	void SetCharName()
	{
		if (_charBasic == null)
		{
			return;
		}

		Color _textColor;

		// Colour tables are indexed by star - 1, so a 1-star character uses entry 0. The
		// awaken-complete case is tested first so it wins over the general growType > 0 branch.
		if (_charBasic._growType == (int)GrowType.GT_AWAKEN_COMPLETE)
		{
			_textColor = _colorAwakenCompletChar[_charBasic._star - 1];
		}
		else if(_charBasic._growType > 0)
		{
			_textColor = _colorAwakeChar[_charBasic._star - 1];
		}
		else
		{
			_textColor = _colorNormalChar[_charBasic._star - 1];
		}

		// Only alpha depends on collection: full for collected characters, otherwise the alpha of
		// _disableColorA.
		if (CharInvenManager.IsCollection(_charBasic._code / 10))
		{
			_textColor.a = 1.0f;
		}
		else
		{
			_textColor.a = _disableColorA.a;
		}

		_objectCharName.SendMessage("SetTextColor", _textColor);
		_objectCharName.SendMessage("SetText", _charBasic._name);
	}

	public void OnClickDictinaryCharGridItem()
	{
		if (_objectEventTrigger == null)
		{
			return;
		}

		if (_charBasic == null)
		{
			return;
		}

		// Clicks are forwarded only while the trigger object is active, so a hidden viewer is
		// never opened.
		if (_objectEventTrigger.activeInHierarchy) {
			
			_objectEventTrigger.SendMessage ("ShowCharViewer", _charBasic);
		}
	}

	/// <summary>
	/// Relays the collection button's reward request to the event trigger under the same null and
	/// active checks.
	/// </summary>
	void OpenDictionaryRewardWindow(CharDictionaryBasic _dictionaryBasic)
	{
		if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
		{
			_objectEventTrigger.SendMessage("OpenDictionaryRewardWindow", _dictionaryBasic);
		}
	}

	void OpenIllustrationWindow(CharBasic _charBasic)
	{
		if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
		{
			_objectEventTrigger.SendMessage("OpenIllustrationWindow", _charBasic);
		}
	}
}

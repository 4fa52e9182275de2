/*
 * Shows one sub-story entry in an illustration list: a title, up to _maxCharIcon character icons
 * and a show button, and opens the story when it is clicked. Awake builds the icon pool once.
 * SetData is sent by the list; it fills the title, runs SetCharIcon to show the story's characters
 * and work out whether every one is collected, then runs SetShowButton to colour the button from
 * that result. OnClickShowStory either sends ShowSubStory back to the event trigger or, when a
 * character is missing, shows a message box. OnSelectTrigger opens a character window for the
 * character at a given slot.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class IllustrationSubStoryGridItem : MonoBehaviour 
{	
	public GameObject _objectTitle;
	public GameObject _objectShowButton;
	public GameObject _objectIssueIcon;

	public Vector3		_charIconScale;
	public Vector3 		_charIconStartPos;

	/// <summary>
	/// Pool of icon objects made in Awake and reused by every SetData call; slot i keeps the same x
	/// position throughout.
	/// </summary>
	private List<GameObject>	_charIconItemList = new List<GameObject>();

	public 	float	_charIconDistanceX;
	public 	int		_maxCharIcon = 4;

	/// <summary>
	/// True only while every listed character whose code divided by 10 is nonzero is collected;
	/// SetCharIcon recomputes it, and the click handler and the button colour read it.
	/// </summary>
	private bool					_isStoryShow = true;
	private bool					_isNewStory;
	private GameObject 				_objectEventTrigger;
	private SubStoryDataBasic 		_subStoryDataBasic;

	private List<int>				_storyCharList;

	void Awake()
	{
		// Icons are spaced along x from _charIconStartPos by _charIconDistanceX; with a start x of
		// -60 and a distance of 40, the four default slots land at -60, -20, 20 and 60. All of
		// them start hidden until SetCharIcon activates them.
		Transform TF = transform;
		for (int i = 0; i < _maxCharIcon; ++i)
		{
			GameObject 	tempCharIconObject = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Prefabs/Icon/CharSimpleIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
			Transform	TFChar = tempCharIconObject.transform;
			TFChar.parent = TF;
			TFChar.localPosition = new Vector3 (_charIconStartPos.x + (i * _charIconDistanceX), _charIconStartPos.y, 0.0f);
			TFChar.localScale = _charIconScale;
			tempCharIconObject.SendMessage ("SetEventTrigger", gameObject);
			// The slot index is handed to the icon as its unique index, and OnSelectTrigger reads
			// _storyCharList at that same position.
			tempCharIconObject.SendMessage ("SetUniqueIndex", GameUtil.ParseUInt((uint)i));
			tempCharIconObject.SetActive (false);

			_charIconItemList.Add (tempCharIconObject);
		}
	}

	public void OnClickShowStory()
	{
		if (_isStoryShow) 
		{
			// 여기서 서브 스토리가 뜰 수 있도록
			if (_subStoryDataBasic != null)
			{
				if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
				{
					_objectEventTrigger.SendMessage ("ShowSubStory", _subStoryDataBasic._storyCode);
					// The new flag is cleared and the story removed from the new list only on the
					// first open; after that the trigger is asked to refresh its issue icon.
					if (_isNewStory) 
					{
						_isNewStory = false;
						// The key is the first story character code divided by 10, together with
						// this story's index.
						SubStoryData.RemoveStory (_subStoryDataBasic.GetStoryCharList ()[0] / 10, _subStoryDataBasic._index);
						_objectEventTrigger.SendMessage ("UpdateIssueIcon");
					}
				}
			}
		} 
		else 
		{
			if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox (new MessageBoxData (LocalTextData.GetLocalText (684), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}

	void SetEventTrigger(GameObject _objectEventTrigger)
	{
		this._objectEventTrigger = _objectEventTrigger;
	}

	void SetNewStory(bool _isNewStory)
	{
		this._isNewStory = _isNewStory;
	}

	void SetData(SubStoryDataBasic _subStoryDataBasic)
	{
		this._subStoryDataBasic = _subStoryDataBasic;

		_objectTitle.SendMessage ("SetText", _subStoryDataBasic._titleText);

		SetCharIcon ();
		SetShowButton ();
	}

	void SetCharIcon()
	{
		// Each pass starts as showable and hides every slot first, so a story with fewer
		// characters than the previous one leaves no stale icons.
		_isStoryShow = true;

		for (int i = 0; i < _charIconItemList.Count; ++i)
			_charIconItemList [i].SetActive (false);

		_storyCharList = _subStoryDataBasic.GetStoryCharList ();
		if (_storyCharList == null || _storyCharList.Count == 0)
			return;
		
		int storyCharCount = _storyCharList.Count;

		for (int i = 0; i < storyCharCount; ++i)
		{
			int 	storyChar = _storyCharList [i];
			int 	rootChar = storyChar / 10;

			// Codes below 10 give 0 after the division and are skipped entirely, which leaves that
			// slot hidden; for example 57 gives 5 and is kept, while 7 gives 0.
			if( rootChar == 0)
				continue;

			// Characters beyond the icon pool get no icon but still count: an uncollected one
			// still stops the story from being shown.
			if (i >= _charIconItemList.Count)
			{
				CharBasic extraCharBasic = CharInfoData.GetCharBasicByCode (storyChar);
				if (extraCharBasic != null && !CharInvenManager.IsCollection(extraCharBasic.GetUniqueCode()))
					_isStoryShow = false;
				continue;
			}

			_charIconItemList [i].SetActive (true);

			CharBasic charBasic = CharInfoData.GetCharBasicByCode (storyChar);

			if( charBasic != null )
			{
				// 캐릭터 이미지 세팅
				_charIconItemList [i].SendMessage ("SetStar", charBasic);
				_charIconItemList [i].SendMessage ("DisableLevel");
				_charIconItemList [i].SendMessage ("SetCharPath", charBasic.GetCharDesignBasic()._uiIconImageName);
				_charIconItemList [i].SendMessage ("SetCharType", charBasic._type);

				if (CharInvenManager.IsCollection(charBasic.GetUniqueCode()))
					_charIconItemList [i].SendMessage ("SetDisable", false);
				else
				{
					_isStoryShow = false;
					_charIconItemList [i].SendMessage ("SetDisable", true);
				}
			}
		}
	}

	void SetShowButton()
	{
		// Must run after SetNewStory and SetCharIcon, since it reads both flags.
		_objectIssueIcon.SetActive (_isNewStory);
		_objectShowButton.SendMessage ("SetWidgetColor", _isStoryShow);
	}
		
	/// <summary>
	/// Opens a simple character window for the character at this position, built at its maximum
	/// growth level.
	/// </summary>
	void OnSelectTrigger(uint _uIndex)
	{
		if (_uIndex < 0 || _uIndex >= _storyCharList.Count)
			return;

		int charCode = _storyCharList [ (int)_uIndex ];
		CharBasic charBasic = CharInfoData.GetCharBasicByCode (charCode);
		if (charBasic != null && FindObjectManager.instance != null)
		{
			FindObjectManager.instance.SetSimpleCharWindowByCharData(new BattleCharData(GameUtil.ConvertSimpleByCharCode(charBasic._code, (byte)charBasic._growthInfo._maxLevel)));
		}
	}
}

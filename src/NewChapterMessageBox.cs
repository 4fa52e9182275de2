/*
 * Shows a popup that announces a campaign chapter. NewChapterMessageBoxData pairs a chapter record
 * with a StageLevelValue and picks a localized message from it. NewChapterMessageBox fills the
 * labels, colors and season icon from that data. SetMessageBox is private, so it is reached
 * through SendMessage. It asks FindObjectManager, when present, to close other message boxes,
 * stops the processes on the same object and starts "ActiveProcess" with the fade time. OnClose
 * and OnGlobal both go through HidePopup.
 */
using UnityEngine;

public class NewChapterMessageBoxData
{
	public CampaignModeChapterBasic _basic;
	public StageLevelValue _boxTypeValue;
	public string _message;

	public NewChapterMessageBoxData(CampaignModeChapterBasic _battleBasic, StageLevelValue _type)
	{
		_basic = _battleBasic;
		_boxTypeValue = _type;

		// A StageLevelValue with no matching case leaves _message null.
		switch (_type)
		{
		case StageLevelValue.SLV_LEVEL1:
			_message = LocalTextData.GetLocalText(1219);
			break;
		case StageLevelValue.SLV_LEVEL2:
		case StageLevelValue.SLV_LEVEL3:
			_message = LocalTextData.GetLocalText(2717);
			break;
		case StageLevelValue.SLV_LEVEL_MAX:
			_message = LocalTextData.GetLocalText(6896);
			break;
		}
	}
}

public class NewChapterMessageBox : MonoBehaviour
{
	public GameObject	_background;
	public UILabel 		_labelChapterNum;
	public UILabel		_labelChapterName;
	public UILabel 		_labelMent;
	public UISprite 	_spriteUiEffect;
	public Color[] 		_colorEffect;
	public Color[] 		_colorLabelTop;
	public Color[] 		_colorLabelBot;
	public GameObject	_objectIcon;
	public string[] 	_iconPath;		// 0 - current, 1 - challenger

	private NewChapterMessageBoxData _messageData;
	/// <summary>
	/// Set by the first hide request and cleared by SetMessageBox and OnDisable, so repeated close
	/// clicks send "InActiveProcess" only once per showing.
	/// </summary>
	private bool _isHideProcess;

	private float	_fadeEffectSec 		= 0.2f;

	private void OnDestroy()
	{
		StopAllCoroutines();
		BackButtonManager.CloseWindow(gameObject);
	}
	
	private void OnEnable()
	{
		BackButtonManager.OpenWindow (gameObject);
	}

	private void OnDisable()
	{
		_isHideProcess = false;
		StopAllCoroutines();

		BackButtonManager.CloseWindow(gameObject);
	}

	private void HidePopup()
	{
		if (_isHideProcess)
			return;

		_isHideProcess = true;

		StopCoroutine("TimeClose");
		_background.SetActive(false);
		// SendMessage is sent only while the object is active in the hierarchy.
		if (gameObject.activeInHierarchy)
			gameObject.SendMessage("InActiveProcess");
	}

	private void SetMessageBox(NewChapterMessageBoxData _data)
	{
		_isHideProcess = false;
	
		if (FindObjectManager.instance)
			FindObjectManager.instance.OnCloseOtherMessageBox();

		StopAllCoroutines();
		gameObject.SendMessage("StopAllProcess");
		gameObject.SendMessage("SetColor", 0f);
		
		_messageData = _data;

		_background.SetActive(true);

		_labelChapterName.text = _messageData._basic._chapterName;
		// Builds the season text, a space, then localized text 1190 joined directly to the chapter
		// index, so index 3 ends in "...3".
		_labelChapterNum.text = string.Format("{0} {1}{2}", CampaignModeData.Data(_messageData._basic._seasonType).GetSeasonLocalText(), LocalTextData.GetLocalText(1190), _messageData._basic._index.ToString());
		_labelMent.text = _data._message;
		// The box type's enum value is the index into all three color arrays, so each array needs
		// an entry at the integer of every StageLevelValue that is shown.
		_labelMent.gradientTop = _colorLabelTop[(int)_messageData._boxTypeValue];
		_labelMent.gradientBottom = _colorLabelBot[(int)_messageData._boxTypeValue];
		_spriteUiEffect.color = _colorEffect[(int)_messageData._boxTypeValue];

		gameObject.SendMessage("ActiveProcess", _fadeEffectSec);


		_objectIcon.SetActive(true);
		// The season type indexes _iconPath, so every season type that reaches here needs a path
		// entry.
		_objectIcon.SendMessage("ChangeSpriteByPath", _iconPath[_messageData._basic._seasonType]);
	}

	public void OnClose()
	{
		HidePopup();
	}

	public void OnGlobal()
	{
		HidePopup();
	}
}

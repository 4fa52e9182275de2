/*
 * Shows a character's illustration page: name, NPC model, voice controls, main story text and a
 * sub-story issue icon. A caller passes an IllustrationViewInfo to SetCharInfo, which stores it,
 * sets CharDictionaryData's story character and drives the child objects by message. SetNpc reads
 * the stored view info for its flip flag, so it relies on SetCharInfo having stored it first. On
 * disable, the window asks its event trigger to refresh its grid and then drops the reference.
 */
using UnityEngine;

/// <summary>
/// Bundles what SetCharInfo needs; _isRevers defaults to false and is passed on to the NPC display.
/// </summary>
public struct IllustrationViewInfo
{
	public string 		_charName;
	public string 		_description;
	public string 		_npcPrefeb;
	public bool			_isRevers;
	public CharBasic	_charBasic;
	public IllustrationViewInfo(CharBasic _charBasic, string _charName, string _description, string _npcPrefeb, bool _isRevers = false)
	{
		this._charBasic = _charBasic;
		this._charName = _charName;
		this._description = _description;
		this._npcPrefeb = _npcPrefeb;
		this._isRevers = _isRevers;
	}
}

public class IllustrationWindow : MonoBehaviour 
{
	public GameObject _objectScrollPanel;
	public GameObject _objectCharName;
	public GameObject  _objectNpcPrefab;
	public GameObject _objectVoiceIcon;
	public GameObject _objectSort;
	public GameObject _objectPlayVoice;
	public GameObject _objectActorName;
	public GameObject _objectSubStoryIssueIcon;
	public GameObject _objectMainStoryContain;

	private IllustrationViewInfo			_viewInfo;
	private CharacterVoiceBasic				_characterVoiceBasic;
	private GameObject 						_objectEventTrigger;

	public void OnCloseWindow()
	{
		gameObject.SendMessage ("OnClose");		
	}

	void OnEnable()
	{
		// The scroll panel is re-initialized each time the window is enabled.
		if (_objectScrollPanel != null)
		{
			_objectScrollPanel.SendMessage("Init");
		}
	}

	void OnDisable()
	{
		// The trigger is cleared after notifying, so a later disable without a new SetEventTrigger
		// sends nothing.
		if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy) {
			_objectEventTrigger.SendMessage ("UpdateGridItem");
		}

		_objectEventTrigger = null;
	}

	void SetEventTrigger(GameObject _objectEventTrigger)
	{
		this._objectEventTrigger = _objectEventTrigger;
	}

	void SetCharInfo(IllustrationViewInfo _info)
	{
		_viewInfo = _info;

		// An empty or "none" prefab name stops here before anything is shown, which leaves the
		// previous view as it was.
		if (string.IsNullOrEmpty (_viewInfo._npcPrefeb) || _viewInfo._npcPrefeb == "none") 
		{
			GameUtil.LogWarning ("_npcPrefeb is Null");
			return;
		}
			
		// 캐릭터 사전의 정보를 세팅해줍니다.
		CharDictionaryData.StoryCharBasic = _viewInfo._charBasic;

		_objectCharName.SendMessage ("SetText", _viewInfo._charName);

		_characterVoiceBasic = CharacterVoiceData.GetCharacterVoiceBasic (_viewInfo._npcPrefeb);
		// The actor name may be turned on here, but SetNpc runs later and sets its visibility
		// again from the voice file list, so that result wins.
		if (_characterVoiceBasic != null) 
		{
			_objectActorName.SetActive (true);
			_objectActorName.SendMessage ("SetText", LocalTextData.GetLocalText (_characterVoiceBasic._actorName));
		}

		SetNpc (_viewInfo._npcPrefeb);
		_objectMainStoryContain.SetActive (true);
		_objectMainStoryContain.SendMessage ("SetCharText", _viewInfo._description);
		_objectSort.SendMessage ("Sort");

		// A null character leaves no sub-stories to check, so the icon is hidden.
		if (_viewInfo._charBasic != null) {
			_objectSubStoryIssueIcon.SetActive (SubStoryData.IsNewSubStory(_viewInfo._charBasic.GetUniqueCode ()));
		} else {
			_objectSubStoryIssueIcon.SetActive (false);
		}
	}

	void SetNpc(string _prefabName)
	{
		if (_objectNpcPrefab != null) {
			_objectNpcPrefab.SendMessage ("SetNPC", new IllustrationNpcInfo (1.0f, _prefabName, false, _viewInfo._isRevers));
		}

		bool isVoiceFileName = CharacterVoiceData.IsVoiceFileNameList (_prefabName);
		_objectVoiceIcon.SetActive( isVoiceFileName);
		_objectActorName.SetActive (isVoiceFileName);
		_objectPlayVoice.SendMessage ("SetVoiceFile", _prefabName);
	}


	void SetCharText(string _text)
	{
	}
}

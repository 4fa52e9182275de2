/*
 * Fills a lobby speech balloon with story text or a random NPC help line, sizes its background to
 * the printed text, and places the arrow and campaign quick-start button from that height. Both
 * paths then set the NPC name, show the button, build the mission name from the last played
 * campaign stage and move the arrow. Enabling fades in through messages to its own object after
 * _fadeInDelay.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/** @ingroup DGUI_CLASS
 * @class LobbySpeechBalloon
 * @brief Lobby Speech Balloon
 */
public class LobbySpeechBalloon : MonoBehaviour {

	/** CampaignStageStarter @~*/
	public GameObject _objectCampaignStageStarter;
	
	public GameObject _objectillerButton;
	
	/** ëíê° Arrow Transform @~*/
	public Transform _talkArrowTrans;

	/** ë°°ê²½ Sprite @~*/
	public UISprite _backGroundSprite;
	
	/** Content ì¶ë ¥ì© Label @~*/
	public UILabel _contentLabel;

	/** Fade In Delay Time @~*/
	public float _fadeInDelay;
	
	/** Fade In Duration Time @~*/
	public float _fadeInDuration;

	public UILabel _curLabelMissonName;
	
	public UILabel _curLabelNpcName;

	public GameObject _campaignButton;
	
	public GameObject _objectNpcChange;
	
	public GameObject _objectVoiceButton;

	private void OnEnable() {
		_objectillerButton.SetActive(true);
		StopAllCoroutines();
		StartCoroutine("FadeIn");
	}

	private void OnDisable() {
		_objectillerButton.SetActive(false);
		StopAllCoroutines();
	}

	private void SetSpeechBalloon(StoryDataBasic _storyBasic) {
		if(_contentLabel != null) {
			String _storyDescription = _storyBasic._storyDescription;
			// Every '$' in the story text is replaced with the user's ID.
			_storyDescription = _storyDescription.Replace("$", UserDataManager.UserData.GetID());
			_contentLabel.text = _storyDescription;
		}
		
		float _height = _contentLabel.printedSize.y * _contentLabel.transform.localScale.y;
		
		SetSpeechBackGroundSize(ref _height);
		// NpcName
		_curLabelNpcName.text = _storyBasic._ararmCharacterName;
		
		_campaignButton.SetActive(true);
		
		// Mission Name.
		SetMissonName();

		if(_talkArrowTrans != null) {
			_talkArrowTrans.localPosition = new Vector3(_talkArrowTrans.localPosition.x, -(_height * 0.5f), _talkArrowTrans.localPosition.z);
		}
	}

	private void SetSpeechBackGroundSize(ref float _height) {
		Vector4 _backgroundBorder = _backGroundSprite.border;
		// Adds both border components plus twice the gap between the label's top offset and the y
		// border, then subtracts 3. Example: text 100, borders y 10 and w 10, label at y -20: 100
		// + 10 + 10 + (20 - 10) × 2 = 140, then 137.
		_height = _height + _backgroundBorder.y + _backgroundBorder.w + ((-_contentLabel.transform.localPosition.y - _backgroundBorder.y) * 2);
		_height = _height - 3;
		Vector3 _startPosition = new Vector3(_backGroundSprite.width - 62, -_height, 0);
		// The campaign button goes to the bottom edge, 148 units (62 + 86) left of the
		// background's width.
		_campaignButton.transform.localPosition = _startPosition + new Vector3(-86, 0, 0);
		_backGroundSprite.height = Mathf.RoundToInt(_height);
	}
	
	private IEnumerator FadeIn() {
		// Colour 0 hides the balloon at once; after the delay ActiveProcess is sent with the delay
		// value.
		this.SendMessage("SetColor", 0.0f);

		yield return new WaitForSeconds(_fadeInDelay);

		this.SendMessage("ActiveProcess", _fadeInDelay);
	}
	
	/**	Setting Mission Quick Start Button @~korean
	 *	@brief	Setting Mission Quick Start Button @~
	 */
	public void SetMissonName() {
		int _modeNumber = UserCampaignManager.GetLastSelectModeSeason();
		int _curStage = UserCampaignManager.GetLastPlayStageNumber(_modeNumber);
		int _level = UserCampaignManager.GetLastPlayStageLevel(_modeNumber);
		
		CampaignModeBattleBasic _battleBasic = CampaignModeData.Data(_modeNumber).GetCampaignBattleBasicByNumber(_curStage, false);
		
		if(_battleBasic._index == CampaignModeData.Data(_modeNumber).GetBattleListCount() || _battleBasic._index < _curStage) {
			_curStage = CampaignModeData.Data(_modeNumber).GetBattleListCount();
		}
		
		int _chapterNumber = _battleBasic._chapterIndex;
		int _stageNumber = CampaignModeData.Data(_modeNumber).GetChapterStageNumberByNumber(_curStage);
		
		// A chapter or stage of -1 hides the quick-start button and leaves the label unchanged.
		if(_chapterNumber == -1 || _stageNumber == -1) {
			GameUtil.Log("CampaignQuickStartButton : [ Error ] NotFindNumber  _chapterNumber :" + _chapterNumber + " _stageNumber : " + _stageNumber);
			_campaignButton.SetActive(false);
			return;
		}
		
		StringBuilder _converter = new StringBuilder();
		_converter.Length = 0;
		
		// Local text 6891 is a template: '@' becomes the season text, '#' local text 10002, and
		// '$' the stage tag.
		_converter.Append(LocalTextData.GetLocalText(6891));
		_converter = _converter.Replace("@", CampaignModeData.Data(_modeNumber).GetSeasonLocalText());
		_converter = _converter.Replace("#", LocalTextData.GetLocalText(10002));
		
		StringBuilder _numbersToNametext = new StringBuilder();
		_numbersToNametext.Append("[");
		if(_level == 0) {
			_numbersToNametext.Append(LocalTextData.GetLocalText(1191));
		}
		else {
			_numbersToNametext.Append(LocalTextData.GetLocalText(1192));
		}
		// The tag is the level word (1191 for level 0, 1192 otherwise) in brackets followed by
		// chapter-stage; chapter 3 stage 5 gives "[word]3-5".
		_numbersToNametext.Append("]").Append(_chapterNumber).Append("-").Append(_stageNumber);
		_converter = _converter.Replace("$", _numbersToNametext.ToString());
		
		
		GameUtil.Log("Find Numbers Chapter and Stage");
		
		_curLabelMissonName.text = _converter.ToString();
	}

	public void OnClickTargetCampaignButton() {
		_objectCampaignStageStarter.SendMessage("QuickStart");
	}
	
	public void OnClickNpcChangeButton() {
		_objectNpcChange.SetActive(true);
	}
	
	/**	@brief	illust Npc @~
	 */
	private void SetIllustNpc(CharDesignBasic _charDesignBasic) {
		// Help text holds several lines, each opened by '「'; one is picked at random, stripped of
		// '」', both escaped and real line breaks and '[-]', and shown. Without any '「' the label
		// shows "...".
		char _startChar = '「';
		string _strHelpText = _charDesignBasic.GetNpcHelpText();
		if(!_strHelpText.Contains(_startChar.ToString())) {
			Debug.LogWarning("SetIllustNpc _npcHelpText Not Found [ 「 ]");
			_contentLabel.text = "...";
		}
		else {
		
			string[] _arrayTexts = _strHelpText.Split(_startChar);
			if(_arrayTexts.Length <= 1) {
				return;
			}
			// Starts at 1 because the part before the first '「' is not a line; the int upper bound
			// of Random.Range is exclusive.
			int _randomIndex = UnityEngine.Random.Range(1, _arrayTexts.Length);
			_arrayTexts[_randomIndex] = _arrayTexts[_randomIndex].Replace("」", string.Empty);
			_arrayTexts[_randomIndex] = _arrayTexts[_randomIndex].Replace("\\n", string.Empty);
			_arrayTexts[_randomIndex] = _arrayTexts[_randomIndex].Replace("\n", string.Empty);
			_arrayTexts[_randomIndex] = _arrayTexts[_randomIndex].Replace("[-]", string.Empty);
			
			_contentLabel.text = _arrayTexts[_randomIndex];
		}
		
		_curLabelNpcName.text = _charDesignBasic.GetNpcName();

		float _height = _contentLabel.printedSize.y * _contentLabel.transform.localScale.y;
		
		SetSpeechBackGroundSize(ref _height);

		_campaignButton.SetActive(true);
		
		// Mission Name.
		SetMissonName();

		if(_talkArrowTrans != null) {
			_talkArrowTrans.localPosition = new Vector3(_talkArrowTrans.localPosition.x, -(_height * 0.5f), _talkArrowTrans.localPosition.z);
		}
		
		SetCharacterVoiceNpcPrefabName(_charDesignBasic._npcPrefeb);
	}
	
	/**	@param _npcPrefeb	NpcPrefabName
	 */
	private void SetCharacterVoiceNpcPrefabName(string _npcPrefeb) {
		_objectVoiceButton.SendMessage("SetVoiceFile", _npcPrefeb);
	}
}

/*
 * Shows an NPC tutorial panel for the newbie duel. Awake places the NPC prefab and fills the name
 * and speech balloon from text codes. SetShow fades the panel in and then reveals the virtual
 * button. Pressing that button forwards a deck-setting click to the event trigger object, and the
 * panel then fades out and deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DuelNewbieWindow : MonoBehaviour {

public UIPanel _panel;

public GameObject _objectDuelNewbieTutorialButton;
private GameObject _objectEventTrigger;
public GameObject _objectVirtualButton;

public Vector3 _npcPos;
public float _fadeInSec;
public float _fadeOutSec;

public UILabel _labelNpcName;
public UILabel _labelNpcMent;
public UISprite _backGroundSprite;

public string _npcPrefabsName;
public int _npcNameCode;
public int _npcMentCode;

private GameObject _objectNpcPrefabs;

private void Awake() {

	if (NpcPrefabsManager.Instance != null) {
		// The NPC is parented to the panel at _npcPos; without the manager no NPC is created, but
		// the labels are still filled.
		_objectNpcPrefabs = NpcPrefabsManager.Instance.GetNpcPrefab(_npcPrefabsName, _panel.transform, _npcPos, Quaternion.identity);
	}

	if (_objectNpcPrefabs != null) {
		_objectNpcPrefabs.SetActive(true);
	}
		
	_labelNpcName.text = LocalTextData.GetLocalText(_npcNameCode);
	SetSpeechBalloon(LocalTextData.GetLocalText(_npcMentCode));
	}

	private void SetEventTrigger(GameObject _object) {
	_objectEventTrigger = _object;
}

// 처리..
public void OnVirtualButton() {
	_objectVirtualButton.SetActive(false);
	_objectDuelNewbieTutorialButton.SetActive(false);

	_objectEventTrigger.SendMessage("OnClickDeckSetting");

	StartCoroutine("SetHide");
}

private void SetShow() {
	_objectDuelNewbieTutorialButton.SetActive(true);
	_panel.alpha = 0;
	StartCoroutine("ShowProcess");
}

private void SetHide() {
	_objectDuelNewbieTutorialButton.SetActive(false);
	StopAllCoroutines();
	StartCoroutine("HideProcess");
}

// 느릿하게 보이게.
private IEnumerator ShowProcess() {
	// Alpha rises as elapsed / _fadeInSec, e.g. 0.25 s into a 0.5 s fade gives 0.5; after the last
	// step it snaps to 1, and only then is the virtual button enabled.
	float _currentTime = 0f;
	while (true)
	{
		_currentTime += Time.deltaTime;
		if (_currentTime > _fadeInSec) {
			break;
		}

		SetAlpha(_currentTime / _fadeInSec);
		yield return null;
	}
		
	_panel.alpha = 1f;
		
	_objectVirtualButton.SetActive(true);

	GameUtil.ReverseZPosByTranform(transform);
}

private void SetAlpha(float _alpha) {
	_panel.alpha = _alpha;
}

private IEnumerator HideProcess() {
	// Mirror of ShowProcess: alpha falls from 1 to 0 over the same duration, then the whole window
	// is deactivated.
	float _currentTime = 0f;
	while (true)
	{
		_currentTime += Time.deltaTime;
		if (_currentTime > _fadeInSec) {
			break;
		}

		SetAlpha(1 - (_currentTime / _fadeInSec));
		yield return null;
	}
		
	_panel.alpha = 0f;

	gameObject.SetActive(false);
}

// 주어진 문구로 말풍선 길이를 조정한다.
private void SetSpeechBalloon(string _msg) {
		
	_labelNpcMent.text = _msg;

	// 라벨의 행 수를 체크하여 배경 높이를 수정한다.
	float _newBackGroundHeight = _labelNpcMent.printedSize.y * _labelNpcMent.transform.localScale.y;
	Vector4 _border = _backGroundSprite.border;

	// The height is the printed text height times the label scale, plus the sprite's bottom and
	// top borders, plus 2.8 times the gap between the label's offset and the bottom border. For
	// example, 60 printed, scale 1, borders 10 and 10 and a label at y -30 give 60 + 20 + 20 * 2.8
	// = 136.
	_newBackGroundHeight += _border.y + _border.w;
	_newBackGroundHeight += (-_labelNpcMent.transform.localPosition.y - _border.y) * 2.8f;

	_backGroundSprite.height = Mathf.RoundToInt(_newBackGroundHeight);
}
}

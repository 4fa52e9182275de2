/*
 * Runs the New Star Duel newbie guide window. Awake places an NPC prefab on the panel and fills
 * the name label and speech balloon. SetShow fades the panel in and then enables the virtual
 * button. OnVirtualButton hides both buttons and sends "OnClickDeckSetting" to the object stored
 * by SetEventTrigger. That object must be set before a click. HideProcess fades the panel out and
 * then deactivates the window.
 */
using System;
using UnityEngine;
using System.Collections;
using Object = UnityEngine.Object;

public class NewStarDuelNewbieWindow : MonoBehaviour
{
	/// <summary>
	/// NPC 프리팹을 붙일 패널
	/// </summary>
	public UIPanel _panel;

	public GameObject _objectTutorialButton;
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
	private GameObject _objectEventTrigger;

	void Awake()
	{
		if (NpcPrefabsManager.Instance != null)
			_objectNpcPrefabs = NpcPrefabsManager.Instance.GetNpcPrefab(_npcPrefabsName, _panel.transform, _npcPos, Quaternion.identity);

		if (_objectNpcPrefabs != null)
			_objectNpcPrefabs.SetActive(true);

		_labelNpcName.text = LocalTextData.GetLocalText(_npcNameCode);
		SetSpeechBalloon(LocalTextData.GetLocalText(_npcMentCode));
	}

	private void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}

	public void OnVirtualButton()
	{
		_objectVirtualButton.SetActive(false);
		_objectTutorialButton.SetActive(false);

		_objectEventTrigger.SendMessage("OnClickDeckSetting");
		StartCoroutine("SetHide");
	}

	private void SetShow()
	{
		_objectTutorialButton.SetActive(true);
		_panel.alpha = 0f;
		StartCoroutine("ShowProcess");
	}

	private void SetHide()
	{
		_objectTutorialButton.SetActive(false);
		StopAllCoroutines();
		StartCoroutine("HideProcess");
	}

	private IEnumerator ShowProcess()
	{
		float _currentTime = 0f;

		while (true)
		{
			_currentTime += Time.deltaTime;
			// With _fadeInSec 0.5 and 0.1 s frames, alpha rises by about 0.2 per frame. It is
			// forced to exactly 1 once the elapsed time passes 0.5.
			if (_currentTime > _fadeInSec)
				break;

			SetAlpha(_currentTime / _fadeInSec);

			yield return null;
		}

		_panel.alpha = 1f;
		_objectVirtualButton.SetActive(true);

		// Runs only after the fade-in finishes, together with enabling the virtual button.
		GameUtil.ReverseZPosByTranform(transform);
	}

	private void SetAlpha(float _alpha)
	{
		_panel.alpha = _alpha;
	}

	private IEnumerator HideProcess()
	{
		float _currentTime = 0f;

		while (true)
		{
			_currentTime += Time.deltaTime;
			if (_currentTime > _fadeInSec)
				break;

			// Mirrors the fade-in: alpha is one minus the elapsed fraction, then it is set to 0
			// before the object deactivates.
			SetAlpha(1f - (_currentTime / _fadeInSec));

			yield return null;
		}

		_panel.alpha = 0f;

		gameObject.SetActive(false);
	}
	
	private void SetSpeechBalloon(string _msg)
	{
		_labelNpcMent.text = _msg;

		float _textHeight;
		_textHeight = _labelNpcMent.printedSize.y * _labelNpcMent.cachedTransform.localScale.y;
		Vector4 _border = _backGroundSprite.border;
		// The height is the scaled printed text height, plus border y and w, plus 2.8 times the
		// label's downward offset beyond border y. Text 100, borders 10 and 10 and label y -30
		// give 100 + 20 + 20 × 2.8 = 176.
		_textHeight += (_border.y + _border.w) + ((-_labelNpcMent.cachedTransform.localPosition.y - _border.y) * 2.8f);
		_backGroundSprite.height = Mathf.RoundToInt(_textHeight);
	}
}

/*
 * Plays a scripted two-character conversation. A LargeTalkValue supplies numbered talk entries,
 * and each entry sets the background, the BGM and voice, the NPC figures on both sides and the
 * speaker's text. SetTalkValue starts the chain: ReactionAndPrintText fades the screen,
 * BlackSidebarMove slides in the letterbox bars, and PrintByStep shows entry _curStep. The first
 * entry is animated by SlideObject and each later one by NpcMove plus TextProcess. TextProcess
 * pages through the text on clicks that OnClickNextStep records in _buttonOK, then calls NextStep,
 * which loops back into PrintByStep until _maxStep is reached. OnEnd, reached after the last step,
 * on an empty list, on a missing entry or from OnClickSkip, notifies the end receiver, and
 * EndProcess hands the collected NPC objects back to NpcPrefabsManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LargeTalkWindow : MonoBehaviour {

	public Transform _transformLeftPanel;
	public Transform _transformRightPanel;
	public GameObject _backGroundObject;
	public GameObject _bottomObject;
	public GameObject _leftNameObject;
	public GameObject _rightNameObject;
	public GameObject _bgEffectObject;
	public UISprite _blindSprite;
	public UILabel _talkLabel;

	public float _slideInDuration;
	public Vector3 _leftSlideInPos;
	public Vector3 _rightSlideInPos;
	public Vector3 _bottomSlideInPos;

	/// <summary>
	/// These are the letterbox bars. OnEnable puts them at +_blackSidebarOriginPos and
	/// -_blackSidebarOriginPos on Y, and BlackSidebarMove then moves the top one down and the
	/// bottom one up by _blackSidebarSlideInPosY.
	/// </summary>
	public Transform _transBalckSideTop;
	public Transform _transBalckSideBot;
	public float _blackSidebarOriginPos;
	public float _blackSidebarSlideInDuration;
	public float _blackSidebarSlideInPosY;

	public float _npcSlideInDuration;
	/// <summary>
	/// NPC figures are requested this far below y 0, and NpcMove raises the speaking figure by the
	/// same amount.
	/// </summary>
	public float _npcSlideInPosY;

	/// <summary>
	/// _startPos and _targetPos bound each text page's fade-in slide of the label, which runs from
	/// start to target over 0.2 seconds.
	/// </summary>
	public Vector3 _targetPos;
	public Vector3 _startPos;
	public float _leftPivotX;
	public float _rightPivotX;

	private GameObject _LeftNpcObject;
	private GameObject _RightNpcObject;

	/// <summary>
	/// These hold the figures shown in the previous step; NPCObjectPrevReturn hands them back one
	/// frame after PrintByStep replaces them.
	/// </summary>
	private GameObject _LeftNpcPrevObject;
	private GameObject _RightNpcPrevObject;
	/// <summary>
	/// These hold the current entry's text and voice names, with '@' separating the pages that
	/// TextProcess shows one by one.
	/// </summary>
	private string _talkString;
	private string _talkVoice;
	/// <summary>
	/// This is the BGM that was playing when the window was enabled; OnDisable can restore it.
	/// </summary>
	private string _prevBGM;
	private LargeTalkValue _talkValue;
	/// <summary>
	/// _curStep indexes the entry being shown, and _maxStep is the list count; NextStep ends the
	/// talk once _curStep reaches it.
	/// </summary>
	private int _maxStep;
	private int _curStep;
	private bool _isTalkingLeftNpc;
	private bool _isTalkingRightNpc;
	/// <summary>
	/// Every figure that is shown or fetched ahead is added here, so EndProcess can return it with
	/// the flag true.
	/// </summary>
	private List<GameObject> _npcPrevObject = new List<GameObject>();
	private Transform _tranformLabel;
	/// <summary>
	/// TextProcess polls this click flag. OnClickNextStep sets it, and TextProcess clears it at the
	/// start of each page and after using a click to finish a fade.
	/// </summary>
	public bool _buttonOK;


	void Awake()
	{
		// The transform is cached for the per-frame label moves in TextProcess.
		_tranformLabel = _talkLabel.transform;
	}

	void OnEnable() 
	{
		// The BGM playing before the talk is remembered so OnDisable can bring it back after talk
		// entries change it.
		if(SoundManager.instance != null)
		{
			_prevBGM = SoundManager.instance.GetCurrentAudioClipName(SoundType.ST_BGM);
		}

		// The bars are put back at their start each time the window opens, because
		// BlackSidebarMove moves them from wherever they currently are.
		_transBalckSideTop.localPosition = new Vector3(_transBalckSideTop.localPosition.x, _blackSidebarOriginPos, _transBalckSideTop.localPosition.z);
		_transBalckSideBot.localPosition = new Vector3(_transBalckSideBot.localPosition.x, -_blackSidebarOriginPos, _transBalckSideBot.localPosition.z);
	}

	void OnDisable()
	{
		// Stops the talk chain so no coroutine keeps moving figures or the label while the window
		// is disabled.
		StopAllCoroutines();
		// When IsNotChangeLevel() is true, the BGM set by the talk is left playing; otherwise the
		// remembered BGM is restored if it differs.
		if(LoadingManager.IsNotChangeLevel())
			return;

		if(SoundManager.instance != null && SoundManager.instance.GetCurrentAudioClipName(SoundType.ST_BGM) != _prevBGM)
		{
			GameUtil.PlayAudio(SoundType.ST_BGM, _prevBGM);			
		}
	}

	private void SetTalkValue(LargeTalkValue _val)
	{
		// Stops any talk already in progress before the new value replaces it.
		StopAllCoroutines();
		_talkValue = _val;
		// Clears the previous background; entries set a new one only when their _talkBackGround is
		// neither empty nor "none".
		_backGroundObject.SendMessage("EmptySprite");

		List<StoryTalkDataBasic> _talkList = _talkValue.GetStroyTalkList();

		// A null or empty list ends the talk at once, so the end receiver is still notified.
		if(_talkList == null || _talkList.Count == 0)
		{
			_curStep = 0;
			_maxStep = 0;
			OnEnd();
			return;
		}

		_curStep = 0;
		_maxStep = _talkList.Count;
		// Starts the chain: ReactionAndPrintText, then BlackSidebarMove, then PrintByStep(0).
		StartCoroutine("ReactionAndPrintText");
	}

	IEnumerator NPCObjectPrevReturn()
	{
		// Waits one frame because Reset starts this coroutine at the top of PrintByStep, and only
		// later in that same call are the prev fields set to the figures being replaced. The wait
		// lets this run pick those figures up.
		yield return null;
		if(_LeftNpcPrevObject != null)
		{
			// Each figure returned here is also recorded, so EndProcess returns it again with true
			// at the end.
			_npcPrevObject.Add(_LeftNpcPrevObject);
			NpcPrefabsManager.Instance.ReturnNpcPrefab(_LeftNpcPrevObject, false);
		}

		if(_RightNpcPrevObject != null)
		{
		 	_npcPrevObject.Add(_RightNpcPrevObject);
		 	NpcPrefabsManager.Instance.ReturnNpcPrefab(_RightNpcPrevObject, false);
		}
	}

	private void Reset()
	{
		StartCoroutine("NPCObjectPrevReturn");
		_talkLabel.text = string.Empty;
	}

	private GameObject GetNpcPrefabs(string _prefabsName, bool _leftNpc)
	{
		if(string.IsNullOrEmpty(_prefabsName))
		{
			GameUtil.Log("LargeTalkWindow -> GetNpcPrefabs() -> Error ! prefabs name is none = " + _prefabsName);
			return null;
		}

		// A path of "none" maps to the npc_none prefab, which is also the fallback when the named
		// prefab can't be fetched.
		if(_prefabsName == "none")
			_prefabsName = "npc_none";

		// A left NPC (_leftNpc true) is placed under _transformRightPanel at x -270 and turned 180
		// degrees about Y, so it is mirrored. A right NPC goes under _transformLeftPanel at x 270
		// without rotation.
		Transform _target = _leftNpc ? _transformRightPanel : _transformLeftPanel;
		Vector3 _position = _leftNpc ? new Vector3(-270.0f, -_npcSlideInPosY, 0.0f) : new Vector3(270.0f, -_npcSlideInPosY, 0.0f);
		Quaternion _rotate = _leftNpc ? Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f)) : Quaternion.identity;
		GameObject _prefabs = NpcPrefabsManager.Instance.GetNpcPrefab(_prefabsName, _target, _position, _rotate);

		if(_prefabs == null)
			_prefabs = NpcPrefabsManager.Instance.GetNpcPrefab("npc_none", _target, _position, _rotate);

		// The caller gets an active object, or null only if even npc_none can't be fetched.
		if(_prefabs != null)
			_prefabs.SetActive(true);

		return _prefabs;
	}

	private void PrintByStep(int _step)
	{
		Reset();

		// The next entry's figures are fetched and handed straight back to NpcPrefabsManager
		// before step _step + 1 asks for them, and both are recorded in _npcPrevObject.
		StoryTalkDataBasic _talkStep = _talkValue.GetTalkDataBasic(_step + 1);
		if(_talkStep != null)
		{
			GameObject _tempLeftNpcObject = GetNpcPrefabs(_talkStep._leftNpcPath, true);
			GameObject _tempRightNpcObject = GetNpcPrefabs(_talkStep._rightNpcPath, false);
			if(_tempLeftNpcObject != null)
			{				
				_npcPrevObject.Add(_tempLeftNpcObject);
				NpcPrefabsManager.Instance.ReturnNpcPrefab(_tempLeftNpcObject, false);
			}
			if(_tempRightNpcObject != null)
			{
				_npcPrevObject.Add(_tempRightNpcObject);
				NpcPrefabsManager.Instance.ReturnNpcPrefab(_tempRightNpcObject, false);
			}
		}

		StoryTalkDataBasic _talkNow = _talkValue.GetTalkDataBasic(_step);

		// A missing entry ends the whole talk rather than being skipped.
		if(_talkNow == null)
		{
			GameUtil.Log("LargeTalkWindow::PrintByStep _talkStep == null : " + _step);
			OnEnd(); 
			return;
		}

		// Every "$" in the script is replaced by the user's ID.
		_talkString = _talkNow._speakNpcScript.Replace("$", UserDataManager.UserData.GetID());
		// Cleared first so an entry without voice data doesn't reuse the previous entry's voice
		// names.
		_talkVoice = string.Empty;

		StoryTalkDataVoiceBasic _voiceBasic = StoryData.GetStoryTalkDataVoiceBasicByCode(_talkNow._code);
		if(_voiceBasic != null)
		{
			_talkVoice = _voiceBasic._textVoice;

			// The BGM is started only when it differs, so a track shared by consecutive entries is
			// not started again.
			if(SoundManager.instance.GetCurrentAudioClipName(SoundType.ST_BGM) != _voiceBasic._bgm)
			{
				SoundManager.instance.PlayAudio(SoundType.ST_BGM, _voiceBasic._bgm);
			}
		}

		if(!string.IsNullOrEmpty(_talkNow._talkBackGround) && _talkNow._talkBackGround.ToLower() != "none")
		{
			_backGroundObject.SendMessage("ChangeSpriteByPath", _talkNow._talkBackGround);
			_backGroundObject.SendMessage("MakePixelPerfect");
			// The sprite is first sized pixel-perfect and then scaled by 4.3 on x and y.
			_backGroundObject.transform.localScale = new Vector3(4.3f, 4.3f);
		}

		string _leftNpcName = _talkNow._leftNpcPath;
		string _rightNpcName = _talkNow._rightNpcPath;

		// These flags pick the name plate, the label pivot, the figure NpcMove raises, and the
		// figures NextStep stops.
		_isTalkingLeftNpc = IsTalkingNpc(_leftNpcName);
		_isTalkingRightNpc = IsTalkingNpc(_rightNpcName);
		// The figures shown so far move into the prev fields, where the NPCObjectPrevReturn run
		// started by Reset above finds them next frame.
		_LeftNpcPrevObject = _LeftNpcObject;
		_RightNpcPrevObject = _RightNpcObject;
		_LeftNpcObject = GetNpcPrefabs(_leftNpcName, true);
		_RightNpcObject = GetNpcPrefabs(_rightNpcName, false);

		NGUITools.SetActive(_bottomObject, true);
		NGUITools.SetActive(_bgEffectObject, true);
		NGUITools.SetActive(_leftNameObject, _isTalkingLeftNpc);
		NGUITools.SetActive(_rightNameObject, _isTalkingRightNpc);

		SetTalkerName(_talkNow._speakNpcName);

		// Only the first entry slides the figures and bottom panel in; later entries just raise
		// the speaker and print the text.
		if(_step == 0)
		{
			StartCoroutine("SlideObject");
		}
		else
		{
			// Stopped before restarting, so only one NpcMove animates a figure at a time.
			StopCoroutine("NpcMove");
			StartCoroutine("NpcMove");

			StartCoroutine("TextProcess");
		}
	}

	/// <summary>
	/// Anchors the label on the speaker's side: top-left at _leftPivotX when the left NPC talks,
	/// else top-right at _rightPivotX. Start and target x are set equal, so the fade-in slide never
	/// moves the label in x.
	/// </summary>
	void SetTalkLabelPivot(bool _isLeft)
	{
		if(_isLeft)
		{
			_talkLabel.pivot = UIWidget.Pivot.TopLeft;
			
			_targetPos.x = _leftPivotX;
			_startPos.x = _leftPivotX;
		}
		else
		{
			_talkLabel.pivot = UIWidget.Pivot.TopRight;
			
			_targetPos.x = _rightPivotX;
			_startPos.x = _rightPivotX;
		}
	}

	IEnumerator NpcMove()
	{
		float _time = 0;
		float _factor = 0;

		// The right figure rises whenever the left one is not flagged as talking, including when
		// neither side is.
		Transform _upTrans = _isTalkingLeftNpc ? _LeftNpcObject.transform : _RightNpcObject.transform;
		float _upOriginPosY = _upTrans.localPosition.y;

		while(true)
		{
			_time += Time.deltaTime;
			if(_time > _npcSlideInDuration)
				break;

			if(_upTrans != null)
			{
				// The y is eased by easeOutBack from its start to _npcSlideInPosY higher over
				// _npcSlideInDuration.
				_factor = AnimationEaseMath.easeOutBack(_upOriginPosY, _upOriginPosY + _npcSlideInPosY, _time/_npcSlideInDuration);
				_upTrans.localPosition = new Vector3(_upTrans.localPosition.x, _factor, _upTrans.localPosition.z);
			}

			yield return null;
		}
		if(_upTrans != null)
		{
			// The figure is snapped to the exact end because the loop exits before rate 1 is
			// applied.
			_upTrans.localPosition = new Vector3(_upTrans.localPosition.x, _upOriginPosY + _npcSlideInPosY, _upTrans.localPosition.z);
		}
	}

	// 연출 끝나면 보여줘
	IEnumerator ReactionAndPrintText()
	{
		Reset();
		
		StoryTalkDataBasic _talkNow = _talkValue.GetTalkDataBasic(_curStep);
		
		if(_talkNow == null)
		{
			GameUtil.Log("LargeTalkWindow::ReactionAndPrintText _talkStep == null : " + _curStep);
			OnEnd(); 
			yield break;
		}

		if(!string.IsNullOrEmpty(_talkNow._talkBackGround) && _talkNow._talkBackGround != "none")
		{
			_backGroundObject.SendMessage("ChangeSpriteByPath", _talkNow._talkBackGround);
			_backGroundObject.SendMessage("MakePixelPerfect");
			_backGroundObject.transform.localScale = new Vector3(4.3f, 4.3f);
		}

		// With IsPassSideBar, the fade starts without a callback and the bars begin moving at
		// once. Otherwise they wait until BlackScene calls OnCompleteFadeOut.
		if(_talkValue.IsPassSideBar())
		{
			BlackScene.instance.SetFadeOut(null, 0.5f);
			OnCompleteFadeOut();
		}
		else
		{
			BlackScene.instance.SetFadeOut(new BlackScene.FadeCompleteDelegate(OnCompleteFadeOut), 0.3f);
		}
	}

	void OnCompleteFadeOut()
	{
		StartCoroutine("BlackSidebarMove");
	}

	/// <summary>
	/// Moves the top bar down and the bottom bar up by _blackSidebarSlideInPosY over
	/// _blackSidebarSlideInDuration, starting from their current positions, then shows the current
	/// entry.
	/// </summary>
	IEnumerator BlackSidebarMove()
	{
		float _time = 0;

		Vector3 _topStartPos = _transBalckSideTop.localPosition;
		Vector3 _botStartPos = _transBalckSideBot.localPosition;

		Vector3 _topEndPos = new Vector3(_transBalckSideTop.localPosition.x, _transBalckSideTop.localPosition.y - _blackSidebarSlideInPosY, _transBalckSideTop.localPosition.z);
		Vector3 _botEndPos = new Vector3(_transBalckSideBot.localPosition.x, _transBalckSideBot.localPosition.y + _blackSidebarSlideInPosY, _transBalckSideBot.localPosition.z);

		while(true)
		{
			_time += Time.deltaTime;
			if(_time > _blackSidebarSlideInDuration)
				break;

			// The rate 1 - cos(t/d·π/2) starts slow and speeds up: at half the duration it is 1 -
			// cos(π/4) ≈ 0.29, and at the end it is 1.
			float _cosRate = 1 - Mathf.Cos(_time / _blackSidebarSlideInDuration * Mathf.PI / 2);

			if(_transBalckSideTop != null)
			{
				_transBalckSideTop.localPosition = _topStartPos - (_topStartPos - _topEndPos)*_cosRate;
			}
			if(_transBalckSideBot != null)
			{
				_transBalckSideBot.localPosition = _botStartPos - (_botStartPos - _botEndPos)*_cosRate;
			}

			yield return null;
		}

		// The loop stops short of rate 1, so the exact end positions are set here.
		_transBalckSideTop.localPosition = _topEndPos;
		_transBalckSideBot.localPosition = _botEndPos;

		// The first entry is shown only once the bars have finished moving.
		PrintByStep (_curStep);
	}

	/// <summary>
	/// Runs for the first entry only. Both figures and the bottom panel ease from positions offset
	/// by _leftSlideInPos.x, _rightSlideInPos.x and _bottomSlideInPos.y back to their current ones,
	/// while SetColor receives the same 0-to-1 rate. It expects PrintByStep to have created both
	/// figures.
	/// </summary>
	IEnumerator SlideObject()
	{
		float _time = 0;
		float _factor = 0;

		Transform _leftTrans = _LeftNpcObject.transform;
		Transform _rightTrans = _RightNpcObject.transform;
		Transform _bottomTrans = _bottomObject.transform;
		
		float _leftOriginPosX = _leftTrans.localPosition.x;
		float _rightOriginPosX = _rightTrans.localPosition.x;
		float _bottomOriginPosY = _bottomTrans.localPosition.y;

		_LeftNpcObject.SetActive(true);
		_RightNpcObject.SetActive(true);
		_bottomObject.SetActive(true);

		// FadeEffectRecursive is added if absent so the SetColor messages below have a receiver;
		// SendMessage logs an error when nothing handles it.
		if(_RightNpcObject.GetComponent<FadeEffectRecursive>() == null)
			_RightNpcObject.AddComponent<FadeEffectRecursive>();

		if(_LeftNpcObject.GetComponent<FadeEffectRecursive>() == null)
			_LeftNpcObject.AddComponent<FadeEffectRecursive>();
		
		while(true)
		{
			_time += Time.deltaTime;
			if(_time > _slideInDuration)
				break;

			_factor = AnimationEaseMath.easeOutBack(_leftOriginPosX + _leftSlideInPos.x, _leftOriginPosX, _time/_slideInDuration);
			_leftTrans.localPosition = new Vector3(_factor, _leftTrans.localPosition.y, _leftTrans.localPosition.z);
			_LeftNpcObject.SendMessage("SetColor", _time/_slideInDuration);

			_factor = AnimationEaseMath.easeOutBack(_rightOriginPosX + _rightSlideInPos.x, _rightOriginPosX, _time/_slideInDuration);
			_rightTrans.localPosition = new Vector3(_factor, _rightTrans.localPosition.y, _rightTrans.localPosition.z);
			_RightNpcObject.SendMessage("SetColor", _time/_slideInDuration);

			_factor = AnimationEaseMath.easeOutBack(_bottomOriginPosY + _bottomSlideInPos.y, _bottomOriginPosY, _time/_slideInDuration);
			_bottomTrans.localPosition = new Vector3(_bottomTrans.localPosition.x, _factor, _bottomTrans.localPosition.z);

			yield return 0;
		}

		// Full colour and the exact origins are set after the loop, which stops short of rate 1.
		_LeftNpcObject.SendMessage("SetColor", 1.0f);
		_RightNpcObject.SendMessage("SetColor", 1.0f);

		_leftTrans.localPosition = new Vector3(_leftOriginPosX, _leftTrans.localPosition.y, _leftTrans.localPosition.z);
		_rightTrans.localPosition = new Vector3(_rightOriginPosX, _rightTrans.localPosition.y, _rightTrans.localPosition.z);
		_bottomTrans.localPosition = new Vector3(_bottomTrans.localPosition.x, _bottomOriginPosY, _bottomTrans.localPosition.z);

		GameUtil.ReverseZPosByTranform(_leftTrans);
		GameUtil.ReverseZPosByTranform(_rightTrans);
		GameUtil.ReverseZPosByTranform(_bottomTrans);


		// There is a 0.2-second pause before the speaker rises and the text starts.
		yield return new WaitForSeconds(0.2f);

		StopCoroutine("NpcMove");
		StartCoroutine("NpcMove");

		StartCoroutine("TextProcess");
	}

	IEnumerator TextProcess()
	{
		SetTalkLabelPivot(_isTalkingLeftNpc);

		_buttonOK = false;

		// Pages and voices are split on '@' and paired by index. For example, "A@B" with "v1@none"
		// plays v1 with page A and nothing with page B; pages beyond the voice list play nothing.
		string[] _strArray = _talkString.Split('@');
		string[] _voiceArray = _talkVoice.Split('@');
		
		for(int i = 0 ; i < _strArray.Length ;)
		{
			string _text = _strArray[i];
			_buttonOK = false;
			
			float _delaySec = 0.2f;
			float _currentSec = 0;
			// Timing uses realtimeSinceStartup, so the 0.2-second fade still runs when
			// Time.timeScale is 0.
			float _startSec = Time.realtimeSinceStartup;
			
			_talkLabel.text = _text;
			
			if(i < _voiceArray.Length && _voiceArray[i] != "none")
			{
				GameUtil.PlayAudio(SoundType.ST_VOICE, _voiceArray[i]);
			}
			
			_talkLabel.alpha = 0;
			_tranformLabel.localPosition = _startPos;
			
			while(!_buttonOK)
			{
				// Adds the real time since the last frame. At 0.1 s the rate is 0.5, giving alpha
				// 0.5 and a label halfway from _startPos to _targetPos.
				_currentSec += Time.realtimeSinceStartup - _startSec;
				_startSec = Time.realtimeSinceStartup;
				
				// The fade finished on its own; _buttonOK stays false, so the next loop waits for
				// a fresh click.
				if(_currentSec >= _delaySec)
				{
					_talkLabel.alpha = 1;
					_tranformLabel.localPosition = _targetPos;
					
					_buttonOK = false;
					break;
				}
				
				float _rate = _currentSec / _delaySec;
				_talkLabel.alpha = _rate;
				_tranformLabel.localPosition = _startPos - (_startPos - _targetPos) * _rate;
				
				yield return null;
			}
			
			// A click during the fade only completes it, and a second click is needed to advance.
			if(_buttonOK)
			{
				_buttonOK = false;
				_talkLabel.alpha = 1;
				_tranformLabel.localPosition = _targetPos;
			}
			
			while(!_buttonOK)
			{
				yield return null;
			}
			
			i++;
		}

		// After the last page, the entry is done and NextStep moves on.
		NextStep();
	}

	void NextStep()
	{
		// Only figures flagged as talking and still active get AnimationStop.
		if(_LeftNpcObject != null && _LeftNpcObject.activeInHierarchy && _isTalkingLeftNpc)
		{
			_LeftNpcObject.SendMessage("AnimationStop");
		}

		if(_RightNpcObject != null && _RightNpcObject.activeInHierarchy && _isTalkingRightNpc)
		{
			_RightNpcObject.SendMessage("AnimationStop");
		}

		_curStep++;
		_talkLabel.alpha = 1;
		_tranformLabel.localPosition = _targetPos;
		
		if(_curStep < _maxStep)
		{
			PrintByStep(_curStep);
		}
		else
		{
			OnEnd();
		}
	}

	private void SetTalkerName(string _name)
	{
		GameObject _talkerObject;
		// The plate follows _isTalkingLeftNpc, so when neither side talks the right plate is used.
		if(_isTalkingLeftNpc)
			_talkerObject = _leftNameObject;
		else
			_talkerObject = _rightNameObject;

		// An empty or "none" name hides the plate and the background effect that PrintByStep has
		// just turned on.
		if(string.IsNullOrEmpty(_name) || _name.ToLower() == "none")
		{
			NGUITools.SetActive(_talkerObject, false);
			NGUITools.SetActive(_bgEffectObject, false);
		}
		else
		{
			_name = _name.Replace("$", UserDataManager.UserData.GetID());
			_talkerObject.SendMessage("SetText", _name);
		}
	}

	private bool IsTalkingNpc(string _npc)
	{
		// A side counts as speaking unless its path is exactly "none" or contains "_5".
		return _npc != "none" && !_npc.Contains("_5");
	}

	void OnEnd()
	{
		// Once _talkValue reports the talk ended, a later call returns at once; OnClickNextStep
		// and OnClickSkip check the same flag.
		if(_talkValue.IsEndTalk())
			return;

		// if the end receiver exists, call its end function
		if(_talkValue.IsEndReciever())
		{
			GameObject _endReviever = _talkValue.GetEndReciever();
			_endReviever.SendMessage(_talkValue.GetEndFunctionName());
		}

		StopCoroutine("EndProcess");
		// Whether the window closes after cleanup comes from the talk value. EndProcess is
		// restarted by name with that flag, so only one copy runs.
		StartCoroutine("EndProcess", _talkValue.IsCloseWindow());
		_talkValue.OnEndTalk();
	}

	IEnumerator EndProcess(bool _closeWindow)
	{
		// Waits 0.3 s before the figures are taken away.
		yield return new WaitForSeconds(0.3f);

        // Returns with true every object recorded in _npcPrevObject, skipping any that Unity
        // already reports as destroyed, then the two current figures.
        for(int i = 0, _max = _npcPrevObject.Count;i < _max;++i)
        {
            if(_npcPrevObject[i] != null)
            {
                NpcPrefabsManager.Instance.ReturnNpcPrefab(_npcPrevObject[i], true);
            }
        }

        if(_LeftNpcObject != null)
		{
			NpcPrefabsManager.Instance.ReturnNpcPrefab(_LeftNpcObject, true);
		}

		if(_RightNpcObject != null)
		{
			NpcPrefabsManager.Instance.ReturnNpcPrefab(_RightNpcObject, true);
		}

		_bottomObject.SetActive(false);

		// CloseObject is sent to this GameObject's own components.
		if(_closeWindow)
			gameObject.SendMessage("CloseObject");
	}

	/// <summary>
	/// Only records the click; TextProcess decides whether it completes a fade or advances a page.
	/// </summary>
	public void OnClickNextStep()
	{
		if(_talkValue.IsEndTalk())
			return;

		_buttonOK = true;
	}

	void OnClose()
	{
		// Closing counts as one next click, not as a skip.
		OnClickNextStep();
	}

	public void OnClickSkip()
	{
		if(_talkValue.IsEndTalk())
			return;

		// Stops the text, animation and bar coroutines, then takes the same end path as the last
		// step.
		StopAllCoroutines();
		
		OnEnd();
	}
}

/*
 * Runs the prologue and newbie tutorial as a sequence of steps read from PrologSetData. Awake
 * attaches an NPC and the step prefabs, scales the camera and plays the first step. Each StepPlay
 * shows that step's prefab, text box, nickname window or bonus cards, sends tracking, plays music
 * and advances the step. Text boxes send EndText when their lines are done, which plays the next
 * step or, once none remain, fades out and loads the lobby. Clicks reach whichever text box is
 * active through OnClickButton and OnClose.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PrologStepManager : MonoBehaviour
{
	public Camera _mainCamera = null;
	public GameObject _objectLogo = null;
	public GameObject _objectMentTextBox = null;
	public GameObject _objectPrologTextBox = null;
	public GameObject _objectNextButton = null;
	public GameObject _objectBattleTextBox = null;
	public GameObject _objectLobbyMap = null;
	public GameObject _objectCreateNickName = null;
	public GameObject _objectRandomBoxUseWindow = null;
	public Transform _transformNpcParent = null;
	public Transform _transformPrologParent = null;

	private List<GameObject> _prefabs = null;
	private GameObject _objectPrevPrefabs = null;
	private GameObject _objectDisalbePrefabs = null;
	private GameObject _objectNpc = null;
	public string _npcName = "npc2_6";


	private void Awake()
	{
		BuffInfoData.LoadXML();
		//NPC
		_objectNpc = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, _npcName);

		if(_objectNpc!=null)
		{
			Transform tempTransform = _objectNpc.transform;
			
			tempTransform.parent = _transformNpcParent.transform;
			
			// A negative x scale mirrors the NPC horizontally.
			tempTransform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
			tempTransform.localPosition = Vector3.zero;
			
			_objectNpc.SetActive(false);
		}
		//NPC

		_prefabs = PrologSetData.GetNextStepsPrefabs();

		for (int i = 0, max = _prefabs.Count; i < max; i++)
		{
			Transform tempTransform = _prefabs[i].transform;

			tempTransform.parent = _transformPrologParent;
			tempTransform.localScale = Vector3.one;
		}

		// Multiplies the size by the tk2d resolution ratio once in each Awake.
		_mainCamera.orthographicSize = _mainCamera.orthographicSize * GameUtil.GetTk2dResolutionRatio();

		StepPlay();

		StartCoroutine("CheckLoadscene");
	}

	IEnumerator CheckLoadscene()
	{
		// Waits one frame when LoadingManager reports no level change, then registers this object
		// with BackButtonManager.
		if (LoadingManager.IsNotChangeLevel())
		{
			yield return null;
		}

		BackButtonManager.OpenWindow(gameObject);
	}

	private void SetPrefabsLoad()
	{
		// The prefab shown last becomes the one to hide, unless the new step uses the same prefab.
		if (_objectPrevPrefabs != null) {
			_objectDisalbePrefabs = _objectPrevPrefabs;
		}

		for (int i = 0, max = _prefabs.Count; i < max; i++)
		{
			if (_prefabs[i].name == PrologSetData.GetCurrentStep()._name)
			{
				_objectPrevPrefabs = _prefabs[i];

				if (_objectDisalbePrefabs == _objectPrevPrefabs) {
					_objectDisalbePrefabs = null;
				}

				_objectPrevPrefabs.SetActive(true);

				break;
			}
		}

		// Hiding waits a frame so the new prefab is already active; restarting drops any hide
		// still pending.
		StopCoroutine("OneFrameAfterDisable");
		StartCoroutine("OneFrameAfterDisable");
	}

	IEnumerator OneFrameAfterDisable()
	{
		yield return null;

		if (_objectDisalbePrefabs != null) {
			_objectDisalbePrefabs.SetActive(false);
		}
	}

	private void OnPrologStartFixed()
	{
		_objectNextButton.SetActive(false);
	}

	private void OnPrologEndFixed()
	{
		_objectNextButton.SetActive(true);
	}

	private void OnClose()
	{
		OnClickButton();
	}

	private void OnBattleText(PrologBattleData _prologBattleData)
	{
		// A text code of 0 hides the battle box; any other code shows it with that data.
		if(_prologBattleData._textCode==0)
			_objectBattleTextBox.SetActive(false);
		else
		{
			_objectBattleTextBox.SetActive(true);
			_objectBattleTextBox.SendMessage("SetBattleText",_prologBattleData);
		}
	}

	public void OnClickButton()
	{
		if (_objectMentTextBox.activeSelf)
		{
			_objectMentTextBox.SendMessage("OnClickButton");
		}
		else if (_objectPrologTextBox.activeSelf) {

			_objectPrologTextBox.SendMessage("OnClickButton");
		}
	}

	private void EndText()
	{
		// Ignored while BlackScene is mid-transition, so a text that ends during a fade does
		// nothing.
		if (BlackScene.instance.GetCurrentState() != BlackSceneState.NONE)
		{
			return;
		}

		// UpdateCurrentStep ran at the end of the previous StepPlay, so null here means the last
		// step has played.
		if (PrologSetData.GetCurrentStep() == null)
		{
			BlackScene.instance.SetFadeIn(LoadLobbyScene);
		}
		else
		{
			StepPlay();
		}
	}

	private void StepPlay()
	{
		_objectMentTextBox.SetActive(false);
		_objectPrologTextBox.SetActive(false);
		_objectBattleTextBox.SetActive(false);

		// Every branch, and the tracking and music calls below, read the same step; it moves on
		// only at the end of this method.
		switch ((NewbieState)PrologSetData.GetCurrentStep()._type)
		{
		case NewbieState.NS_PROLOG:

			SetPrefabsLoad();

			// A text of "none" shows only the prefab, with no prologue text box.
			if (PrologSetData.GetCurrentStep()._text != "none")
			{
				_objectPrologTextBox.SetActive(true);

				_objectPrologTextBox.SendMessage("SetInfoVoice", PrologSetData.GetCurrentStep()._textVoice);
				_objectPrologTextBox.SendMessage("SetInfoText", PrologSetData.GetCurrentStep()._text);
			}
			break;
		case NewbieState.NS_NICKNAME:
			
			// Nickname creation removes this window from the back button stack.
			BackButtonManager.CloseWindow(gameObject);

			_objectCreateNickName.SetActive(true);

			break;
		case NewbieState.NS_MENT:
			BackButtonManager.OpenWindow(gameObject);

			_objectLobbyMap.SetActive(true);
			_objectLogo.SetActive(false);
			_objectNpc.SetActive(true);

			SetPrefabsLoad();

			_objectMentTextBox.SetActive(true);

			_objectMentTextBox.SendMessage("SetInfoVoice", PrologSetData.GetCurrentStep()._textVoice);
			// Every # in the text is replaced with the user's ID.
			_objectMentTextBox.SendMessage("SetInfoText", PrologSetData.GetCurrentStep()._text.Replace("#", UserDataManager.UserData.GetID()));
			break;
		case NewbieState.NS_BONUS:

			SetNewbieBonus();
			break;
		}

		AppsflyerTrackingManager.OnTrackEvent(TrackingEventType.TT_PROLOG_STEP, PrologSetData.GetCurrentStep()._step, 0.0f);

		GameUtil.PlayAudio(SoundType.ST_BGM, PrologSetData.GetCurrentStep()._bgm);

		PrologSetData.UpdateCurrentStep();
	}

	/// <summary>
	/// Turns every owned character into a card to show, sets the first one as leader if none is
	/// set, marks its sub story complete and adds it to the collection, then sets the newbie state
	/// to NS_NONE, the state the lobby reads as done.
	/// </summary>
	private void SetNewbieBonus()
	{
		_objectNpc.SetActive(false);

		List<RandomGoodsBasic> randomGoodsBasics_= new List<RandomGoodsBasic>();

		for (int max = CharInvenManager.GetCount(), j = 0; j < max; j++)
		{
			CharInvenBasic charInvenBasic = CharInvenManager.GetCharInvenByArray(j);

			if (charInvenBasic == null)
			{
				continue;
			}

			RandomGoodsBasic randomGoodsBasic_ = new RandomGoodsBasic();
			randomGoodsBasic_._type = (int)GoodsType.GST_CHAR;
			randomGoodsBasic_._code = charInvenBasic.GetCode();

			randomGoodsBasics_.Add(randomGoodsBasic_);

			// The leader is taken from this character only while GetLeaderChar reports 0.
			if (UserDataManager.UserData.GetLeaderChar() == 0)
			{
				UserDataManager.UserData.SetLeaderChar(charInvenBasic.GetIndex());
			}

			SubStoryData.CompleteSubStory(charInvenBasic.GetCharBasic().GetUniqueCode());
			CharInvenManager.InsertCollectionChar(charInvenBasic.GetCharBasic()._code, 0);
		}

		_objectRandomBoxUseWindow.SetActive(true);
		_objectRandomBoxUseWindow.SendMessage("SetCallWindow", gameObject);
		_objectRandomBoxUseWindow.SendMessage("NewbieCardOpenAction", randomGoodsBasics_);

		UserDataManager.UserData.SetNewbieState((int)NewbieState.NS_NONE);
	}

	/// <summary>
	/// Continues the sequence after the card window by the same path as a finished text box.
	/// </summary>
	private void CloseRandomBoxUseWindow()
	{
		EndText();
	}

	private void LoadLobbyScene()
	{
		// Unregisters from BackButtonManager before the lobby loads asynchronously.
		BackButtonManager.CloseWindow(gameObject);

		LoadingManager.LoadLevelAsync((int)SceneState.SS_LOBBY, string.Empty);
	}
}

/*
 * Drives the duel start button from a state value, showing the sword cost, the owned sword count
 * and colors for the current duel mode, or a re-entry countdown. SetButtonState picks the state
 * from the owner's deck and the duel week, and SetButton applies the visuals for it. SetButton
 * then starts a watcher coroutine that reapplies the same state whenever the owned sword count
 * changes. It also reports each state to the window object that was handed over through the
 * ObjectTriger message. On resume, the countdown is dropped and that window is asked to check the
 * button state again.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class DuelModeWindowStartButton : MonoBehaviour {

/// <summary>
/// Sprite paths for the two duel currencies; GetCurrencyIconPath and SetBattleStartEvent choose
/// between them by mode.
/// </summary>
private readonly string DUEL_CURRENCY = "GUI1*icon_arena";
private readonly string NEW_STAR_DUEL_CURRENCY = "GUI1*icon_sword_newstar";

public BoxCollider _collider;
public GameObject _objectIcon;
public GameObject _objectCount;
public GameObject _objectCurrencyEffect;
public UILabel _labelPossesion;
public UILabel _labelPlayLimitText;

public UILabel _labelStartText;
public UISprite _spriteStartBackGround;

public Color _normalColorTop;
public Color _normalColorBot;

public Color _emptyColorTop;
public Color _emptyColorBot;

public Color _normalColorTopDisable;
public Color _normalColorBotDisable;

public Color _emptyColorTopDisable;
public Color _emptyColorBotDisable;

public Color _backgroundColorDisable;

private GameObject _objectWindow;
/// <summary>
/// Last state applied by SetButton; CheckDuelSwordChange reapplies it when the owned sword count
/// changes.
/// </summary>
private DuelBattleStartButtonState _buttonState = DuelBattleStartButtonState.DBSBS_EMPTY_DECK;

/// <summary>
/// Reused by TimerProcess on every tick; its Length is reset to 0 before each rebuild.
/// </summary>
private StringBuilder _sb = new StringBuilder();

private void OnDisable() {
	StopAllCoroutines();
}

/// <summary>
/// Receives the window object by message; SetButton reports each new state to it and
/// OnApplicationPause asks it to recheck, and both skip the call when it is null.
/// </summary>
private void ObjectTriger(GameObject _objectTriger) {
	_objectWindow = _objectTriger;
}

/// <summary>
/// This and the next three helpers share one mode test: duel main or play mode picks the duel
/// values, new-star main or play mode picks the new-star values, and any other mode gives an empty
/// path, 0 or false.
/// </summary>
private string GetCurrencyIconPath() {
	if (BattlePlayManager.IsDuelBattleMainMode() || BattlePlayManager.IsDuelBattlePlayMode()) {
		return DUEL_CURRENCY;
	}
	if (BattlePlayManager.IsNewStarDuelMainMode() || BattlePlayManager.IsNewStarDuelPlayMode()) {
		return NEW_STAR_DUEL_CURRENCY;
	}
	return string.Empty;
}

private int GetPlaySwordPoint() {
	if (BattlePlayManager.IsDuelBattleMainMode() || BattlePlayManager.IsDuelBattlePlayMode()) {
		return DuelModeData.GetData()._duelSwordPoint;
	}
	if (BattlePlayManager.IsNewStarDuelMainMode() || BattlePlayManager.IsNewStarDuelPlayMode()) {
		return NewStarDuelData.GetData()._newStarDuelSwordPoint;
	}
	return 0;
}

private int GetCurrentSwordPoint() {
	if (BattlePlayManager.IsDuelBattleMainMode() || BattlePlayManager.IsDuelBattlePlayMode()) {
		return UserDataManager.UserData.GetDuelSword();
	}
	if (BattlePlayManager.IsNewStarDuelMainMode() || BattlePlayManager.IsNewStarDuelPlayMode()) {
		return UserDataManager.UserData.GetNewStarDuelSword();
	}
	return 0;
}

/// <summary>
/// Compares owned swords against the cost, e.g. a cost of 5 with 3 owned gives false, which
/// SetButton shows with the empty colors; outside both mode groups it is always false.
/// </summary>
private bool IsEnoughDuelSword(int _duelSword) {
	if (BattlePlayManager.IsDuelBattleMainMode() || BattlePlayManager.IsDuelBattlePlayMode()) {
		return UserDataManager.UserData.GetDuelSword() >= _duelSword;
	}
	if (BattlePlayManager.IsNewStarDuelMainMode() || BattlePlayManager.IsNewStarDuelPlayMode()) {
		return UserDataManager.UserData.GetNewStarDuelSword() >= _duelSword;
	}
	return false;
}

/// <summary>
/// Stops all running coroutines first, so a countdown or sword watcher from the previous state does
/// not outlive it, and clears the limit text that only the time-limit state fills.
/// </summary>
private void SetButton(DuelBattleStartButtonState _state) {
	_buttonState = _state;
	int swordPoint = GetPlaySwordPoint();

	StopAllCoroutines();
	
	if(_labelPlayLimitText != null) {
		_labelPlayLimitText.text = string.Empty;
	}

	switch (_buttonState) {
		case DuelBattleStartButtonState.NONE:				// 시작가능
			_collider.enabled = true;
				
			_objectIcon.SetActive(true);
			_objectCount.SetActive(true);

			_objectIcon.SendMessage("ChangeSpriteByPath", GetCurrencyIconPath());
			_objectCount.SendMessage("SetText", string.Format("{0}", swordPoint));

			// The cost label switches between the normal and the empty gradient, but the collider
			// stays enabled either way.
			if (IsEnoughDuelSword(swordPoint)) {
				// 결투의 검 색상 셋팅
				_objectCount.SendMessage("SetTextTopGradation", _normalColorTop);
				_objectCount.SendMessage("SetTextBottomGradation", _normalColorBot);
			} else {
				// 결투의 검 색상 셋팅
				_objectCount.SendMessage("SetTextTopGradation", _emptyColorTop);
				_objectCount.SendMessage("SetTextBottomGradation", _emptyColorBot);
			}

			_labelPossesion.text = LocalTextData.GetLocalText(222) + " " + GetCurrentSwordPoint().ToString();		// 222 : 보유

			// The play modes of both duel types replace the default start text code used by the
			// main modes.
			int textCode = 2311;

			// 결투장인지 뉴비결투장인지
			if (BattlePlayManager.IsDuelBattlePlayMode() || BattlePlayManager.IsNewStarDuelPlayMode()) {
				textCode = 2348;
			}

			_labelStartText.text = LocalTextData.GetLocalText(textCode);		

			_labelStartText.gradientTop = _normalColorTop;
			_labelStartText.gradientBottom = _normalColorBot;
				
			_spriteStartBackGround.color = Color.white;

			// Sort is sent after the texts change; the break-time and time-limit states skip it.
			gameObject.SendMessage("Sort");
			break;
		case DuelBattleStartButtonState.DBSBS_EMPTY_DECK : 	// dbsbs_empty_deck	//덱이 없습니다
			// Same layout as NONE, but with the collider off and the disabled colors, so the cost
			// still shows while the button cannot be pressed.
			_collider.enabled = false;

			_objectIcon.SetActive(true);
			_objectCount.SetActive(true);
			_objectIcon.SendMessage("ChangeSpriteByPath", GetCurrencyIconPath());
			_objectCount.SendMessage("SetText", string.Format("{0}", swordPoint));

			if (IsEnoughDuelSword(swordPoint)) {
				// 결투의 검 색상 셋팅
				_objectCount.SendMessage("SetTextTopGradation", _normalColorTopDisable);
				_objectCount.SendMessage("SetTextBottomGradation", _normalColorBotDisable);
			} else {
				// 결투의 검 색상 셋팅
				_objectCount.SendMessage("SetTextTopGradation", _emptyColorTopDisable);
				_objectCount.SendMessage("SetTextBottomGradation", _emptyColorBotDisable);
			}

			_labelPossesion.text = LocalTextData.GetLocalText(222) + " " + GetCurrentSwordPoint().ToString();		// 222 : 보유
			_labelStartText.text = LocalTextData.GetLocalText(2311);		// 2311 : 시작

			_labelStartText.gradientTop = _normalColorTopDisable;
			_labelStartText.gradientBottom = _normalColorBotDisable;

			_spriteStartBackGround.color = _backgroundColorDisable;

			gameObject.SendMessage("Sort");
			break;
		case DuelBattleStartButtonState.DBSBS_BREAK_TIME : 	// dbsbs_break_time		//결투장 휴식시간
			_collider.enabled = false;

			// Icon and cost are hidden and the start label is moved to the local origin, since no
			// count sits beside it.
			_objectIcon.SetActive(false);
			_objectCount.SetActive(false);

			_labelPossesion.text = string.Empty;
			_labelStartText.text = LocalTextData.GetLocalText(2312);

			_labelStartText.gradientTop = _normalColorTopDisable;
			_labelStartText.gradientBottom = _normalColorBotDisable;
			_labelStartText.transform.localPosition = Vector3.zero;

			_spriteStartBackGround.color = _backgroundColorDisable;
			break;
		case DuelBattleStartButtonState.DBSBS_ENTRY_TIMELIMIT : 		// dbsbs_entry_timelimit	//결투장 재입장 제한

			// The collider is left as the previous state set it; only the labels, icons and
			// background change here.
			_objectIcon.SetActive(false);
			_objectCount.SetActive(false);

			_labelStartText.text = string.Empty;
			_labelPossesion.text = string.Empty;

			_spriteStartBackGround.color = Color.white;

			if (_labelPlayLimitText != null) {
				float _remainSeconds = 0f;
			
				// Remaining seconds are read only in the main modes; any other mode leaves 0, and
				// TimerProcess with 0 exits without drawing. The float is truncated back to whole
				// seconds.
				if (BattlePlayManager.IsDuelBattleMainMode()) {
					_remainSeconds = (float)DuelModeManager.GetRestartableSec();
				} else if (BattlePlayManager.IsNewStarDuelMainMode()) {
					_remainSeconds = (float)NewStarDuelManager.GetRestartableSec();
				}

				StartCoroutine("TimerProcess", (int)_remainSeconds);
			}
			

			break;
	}

	// The watcher starts in every state with the count at this moment, so any later change in
	// owned swords redraws the same state.
	StartCoroutine("CheckDuelSwordChange", GetCurrentSwordPoint());

	if (_objectWindow != null) {
		_objectWindow.SendMessage("SetDuelModeState", _buttonState);
	}
}

/// <summary>
/// Plays the currency effect with the cost of one match in the main modes; in any other mode
/// nothing is shown.
/// </summary>
private void SetBattleStartEvent() {
	if (BattlePlayManager.IsDuelBattleMainMode()) {
		_objectCurrencyEffect.SetActive(true);
		_objectCurrencyEffect.SendMessage("StartEffect", new BattleReadyExtendCurrencyEffectData(DUEL_CURRENCY, DuelModeData.GetData()._duelSwordPoint));
	}
	else if (BattlePlayManager.IsNewStarDuelMainMode()) {
		_objectCurrencyEffect.SetActive(true);
		_objectCurrencyEffect.SendMessage("StartEffect", new BattleReadyExtendCurrencyEffectData(NEW_STAR_DUEL_CURRENCY, NewStarDuelData.GetData()._newStarDuelSwordPoint));
	}
}

/// <summary>
/// Polls once a second; when the owned count differs from the value passed in, it calls SetButton,
/// which stops all coroutines and starts a fresh watcher with the new count.
/// </summary>
private IEnumerator CheckDuelSwordChange(int _duelSword) {
	while (true) {
		if (_duelSword != GetCurrentSwordPoint()) {
			break;
		}
		else{
			yield return new WaitForSeconds(1f);
		}
	}

	SetButton(_buttonState);
}

/// <summary>
/// Updates the label once per second, e.g. 125 seconds gives 2 minutes (125 / 60), with the seconds
/// part taken from GameUtil.GetRemainSec. When the count reaches 0 it re-evaluates the button
/// through SetButtonState.
/// </summary>
private IEnumerator TimerProcess(int _remainSeconds) {
	while (_remainSeconds > 0) {

		int _min = 0;
		int _sec = 0;

		_min = _remainSeconds / 60;
		_sec = GameUtil.GetRemainSec(_remainSeconds);

		
		// 문자. 기존꺼에 붙이는 것.
		_sb.Length = 0;
		// Minutes are written only when nonzero, and text 1116 closes the time string in both
		// branches; the result replaces "@" in text 1822.
		if (_min > 0) {
			_sb.Append(_min.ToString())
			.Append(LocalTextData.GetLocalText(9))
			.Append(_sec.ToString())
			.Append(LocalTextData.GetLocalText(8))
			.Append(LocalTextData.GetLocalText(1116));
		}
		else {
			_sb.Append(_sec.ToString())
			.Append(LocalTextData.GetLocalText(8))
			.Append(LocalTextData.GetLocalText(1116));
		}

		// 입장 가능까지 @남음
		_labelPlayLimitText.text = LocalTextData.GetLocalText(1822).Replace("@", _sb.ToString());

		yield return new WaitForSeconds(1f);

		_remainSeconds -= 1;

		if (_remainSeconds <= 0) {
			SetButtonState();
		}
	}
}

/// <summary>
/// No deck characters gives EMPTY_DECK, otherwise NONE; a week state of 0 then calls SetButton a
/// second time with BREAK_TIME, which overrides the first result and restarts its coroutines.
/// </summary>
private void SetButtonState() {
	BattlePlayData _ownData = BattlePlayManager.GetOwnerPlayData();

	if (_ownData.GetDeckCharDataCount(true) == 0) {
		SetButton(DuelBattleStartButtonState.DBSBS_EMPTY_DECK);
	}
	else {
		SetButton(DuelBattleStartButtonState.NONE);
	}

	if (GlobalDateManager.GetDuelWeekState() == 0) {
		SetButton(DuelBattleStartButtonState.DBSBS_BREAK_TIME);
	}
}

/// <summary>
/// On resume the countdown is stopped, since its seconds only advance while the app runs, and the
/// window is asked to check the button state again.
/// </summary>
private void OnApplicationPause(bool paused) {
	if (paused == false) {
		StopCoroutine("TimerProcess");

		if (_objectWindow != null) {
			_objectWindow.SendMessage("CheckButtonState");
		}
	}
}
}

/*
 * Drives the arena bottom help. Outside the arena start state, ChangeArenaBottomHelp shows the
 * gauge and both labels, picks the current-turn sprite by whose turn it is, and restarts the gauge
 * and timer coroutines. The timer writes the remaining time as minutes and seconds and plays a
 * warning on each changed second once the back sprite shows. The gauge shrinks the sprite's width
 * with the remaining rate and then fades it out. SetBattleReadyStart and ChangeStateByHelp contain
 * nothing beyond their arena check.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class BattleReadyExtendArenaHelp : MonoBehaviour
{
	public GameObject _objectArenaTimeGauge;
	public UILabel _labelArenaTimeGaugeHelp1;
	public UILabel _labelArenaTimeGaugeHelp2;
	
	public UISprite _spriteGaugeEnableTurnBack;
	public UISprite _spriteGaugeEnableTurnCurrent;
	public UISprite _spriteGaugeDisableTurnCurrent;
	
	public int _gaugeSizeW;
	/// <summary>
	/// The width below which the gauge stops shrinking and starts to fade.
	/// </summary>
	public int _gaugeDefaultSizeW = 26;
	

	void OnDisable()
	{
		StopAllCoroutines();
	}
	
	void SetBattleReadyStart()
	{
		//battleready의 start 버튼의 onclick에서 send로 호출합니다. socket으로 올때는 OnActionGoToStart로 옵니다.
		if (BattlePlayManager.IsArena() == false ) {
			return;
		}
		
		
	}
	
	void ChangeStateByHelp(BattleReadyState _state){
		if (BattlePlayManager.IsArena() == false ) {
			return;
		}
		
	}
	
	void ChangeArenaBottomHelp(){
		if (BattlePlayManager.IsArena() == false ) {
			return;
		}
		
		// 입장중일땐 타임오버장면이 아님
		if (ArenaBattleManager.instance.GetState () == ArenaRoomState.ARS_START) {
			return;
		}
		_objectArenaTimeGauge.SetActive (true);
		_labelArenaTimeGaugeHelp1.gameObject.SetActive (true);
		_labelArenaTimeGaugeHelp2.gameObject.SetActive (true);
		
		// 우리턴이면 파랗게
		if (ArenaBattleManager.instance.IsMyTurn ()) {
			_spriteGaugeEnableTurnCurrent.gameObject.SetActive(true);
			_spriteGaugeDisableTurnCurrent.gameObject.SetActive(false);
			// Stopping by name before starting keeps only one gauge coroutine running when this is
			// called again. This works because it was started by name.
			StopCoroutine ("ProcessArenaTimeGauge");
			StartCoroutine ("ProcessArenaTimeGauge", _spriteGaugeEnableTurnCurrent);
		} 
		// 적턴이면 비활성
		else {
			// On the enemy's turn the back sprite is hidden, so the timer plays no warning.
			_spriteGaugeEnableTurnBack.gameObject.SetActive(false);
			_spriteGaugeEnableTurnCurrent.gameObject.SetActive(false);
			_spriteGaugeDisableTurnCurrent.gameObject.SetActive(true);
			StopCoroutine ("ProcessArenaTimeGauge");
			StartCoroutine ("ProcessArenaTimeGauge", _spriteGaugeDisableTurnCurrent);
		}
		
		_labelArenaTimeGaugeHelp1.text = LocalTextData.GetLocalText(118);
		StopCoroutine ("ProcessArenaTimeText");
		StartCoroutine ("ProcessArenaTimeText");
	}
	
	IEnumerator ProcessArenaTimeText() {
		int _seconds = -1;
		
		StringBuilder _sb = new StringBuilder();
		while (true) {
			// 현재 남은시간이 섹수때까지왔는지 확인하고 넘어가게한다.
			int _convertSeconds = (int)ArenaBattleManager.instance.GetStateMilliSeconds();
			
			if (_seconds != _convertSeconds) {
				// 섹수전에 돌아가는 애를 활성시킨다.
				if(_seconds > 10 && _convertSeconds <= 10 &&  _spriteGaugeEnableTurnCurrent.gameObject.activeInHierarchy) {
					_spriteGaugeEnableTurnBack.gameObject.SetActive(true);
				}
				// 표시되고 있으면 경고음을 낸다.
				if(_spriteGaugeEnableTurnBack.gameObject.activeInHierarchy) {
					GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._arenaMyTurnWarning );
				}
				
				_seconds = (int)ArenaBattleManager.instance.GetStateMilliSeconds();
				// For example, 75 gives 1 and 15. The " 00" format keeps its leading space, so the
				// label reads " 01: 15".
				int _minutes = _seconds / 60;
				int _sec = _seconds % 60;
				_sb.Length = 0;
				_sb.Append(_minutes.ToString(" 00") ).Append(":");
				_sb.Append(_sec.ToString(" 00") );
				_labelArenaTimeGaugeHelp2.text = _sb.ToString();
				
				_objectArenaTimeGauge.SendMessage("Sort");
			}
			yield return null;
		}
	}
	
	IEnumerator ProcessArenaTimeGauge(UISprite _spriteCurrent) {
		// 보이게한다.
		_spriteCurrent.alpha = 1;
		
		while (true) {
			
			// The width is the full width times the remaining rate. With a full width of 300 and a
			// rate of 0.08 it comes to 24, which is below 26, so shrinking stops.
			int _width = (int)(_gaugeSizeW * ArenaBattleManager.instance.GetStateMilliSecondsRate() );
			if( _width < _gaugeDefaultSizeW )
			{
				break;
			}
			_spriteCurrent.width = _width;
			yield return null;
		}
		
		// 서서히 사라지게한다.
		while (_spriteCurrent.alpha != 0) {
			// At 2 per second the alpha reaches 0 within half a second. MoveTowards lands exactly
			// on 0, so the loop ends.
			_spriteCurrent.alpha = Mathf.MoveTowards(_spriteCurrent.alpha, 0, Time.deltaTime * 2);
			yield return null;
		}
	}
}

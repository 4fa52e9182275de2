/*
 * Shows world boss status in battle: the remaining point count, a health bar with its percentage,
 * and the boss's data on request. Awake takes the first enemy with a character as the boss.
 * SetData loads the boss tables from WorldBossManager's current boss code, sets the title and
 * icon, then calls UpdateData to refresh the point text and bar. After the first value, point
 * changes count over one second and start a repeating scale effect that stops when counting ends.
 * The info button shows tooltips in place once StartBattle has run, and defers to the ready window
 * before that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WorldBossBattleInfoContain : MonoBehaviour {
	public GameObject		_objectModeTooltip;
	public GameObject		_objectCharDataTooltip;
	public GameObject		_objectBattleStartCharBuffList;
	public GameObject		_objectBattleStartWidgetMain;
	public GameObject		_objectBattleReadyExtendWindow;

	public GameObject		_objectTitle;
	public GameObject 		_objectBossIcon;
	public GameObject 		_objectRemainPoint;
	public UIProgressBar	_uiProgressBar;
	public GameObject		_objectProgressImage;

	public GameObject		_objectProgressRate;


	/// <summary>
	/// Set by StartBattle. OnClickBossBattleInfo uses it to choose between the in-battle tooltips
	/// and the pre-battle ready window.
	/// </summary>
	private bool			_isBattleStart			= false;
	private BattleCharData	_bossBattleCharData		= null;
	private WorldBossBasic	_worldBossBasic			= null;
	private WorldBossTypeBasic _worldBossTypeBasic	= null;


	#region 점수 색상 조절
	/// <summary>
	/// The first point value is shown directly without animation. Later changes count from
	/// _currentPoint.
	/// </summary>
	private bool			_isFirst		= false;
	private int				_currentPoint	= 0;
	#endregion

	void Awake()
	{
		List<BattleCharData> 	_enemyList      = BattlePlayManager.GetEnemyBattleCharList();
		
		for( int i = 0, max = _enemyList.Count; i < max; ++i )
		{
			// Enemies without a character are skipped. If none has one, the boss stays null and
			// the info button does nothing.
			if( null == _enemyList[ i ].GetChar() )
				continue;
			
			_bossBattleCharData	= _enemyList[ i ];
			
			break;
		}
	}



	/// <summary>
	/// 버튼 클릭
	/// </summary>
	public void OnClickBossBattleInfo()
	{
		if( null == _bossBattleCharData )
			return;
		
		if( _isBattleStart )
		{
			_objectCharDataTooltip.SetActive( true );
			_objectCharDataTooltip.SendMessage( "SetWorldBossBattleCharData", _bossBattleCharData );
			_objectCharDataTooltip.SendMessage( "SetShow", 0f );
			
			_objectBattleStartCharBuffList.SetActive( true );
			_objectBattleStartCharBuffList.SendMessage( "SetBattleCharData", _bossBattleCharData );
			_objectBattleStartCharBuffList.SendMessage( "SetShow", 0f );

			if( true == _objectBattleStartWidgetMain.activeInHierarchy )
			{
				_objectBattleStartWidgetMain.SendMessage( "CheckAbleMainTitle" );
			}
		}
		else
		{
			_objectBattleReadyExtendWindow.SendMessage( "OnProcessWorldBossBattleInfo" );
			_objectModeTooltip.SendMessage( "SetWorldBossCharDataTooltip", _bossBattleCharData );
		}
	}
	
	void StartBattle()
	{
		_isBattleStart	= true;
	}


	/// <summary>
	/// WorldBossData
	/// </summary>

	void SetData()
	{
		_worldBossBasic = WorldBossData.GetWorldBossBasic( WorldBossManager.BossInfo.BossCode );

		if( null == _worldBossBasic )
			return;

		CharBasic _charBasic = CharInfoData.GetCharBasicByCode( _worldBossBasic._bossCharCode );
		if ( null == _charBasic )
			return;

		_worldBossTypeBasic = WorldBossData.GetWorldBossTypeBasic( _worldBossBasic._bossType );
		if ( null == _worldBossTypeBasic )
			return;

		_objectTitle.SendMessage("SetText", _worldBossTypeBasic._bossProgressHelpText);
		_objectBossIcon.SendMessage( "ChangeSpriteByPath", _charBasic.GetCharDesignBasic( 0 )._uiIconImageName );

		// The title and icon are set only here. UpdateData can be called again to refresh just the
		// points and the bar.
		UpdateData();
	}

	void UpdateData()
	{
		// Needs SetData to have loaded _worldBossBasic first.
		SetRemainPoint( (WorldBossType)_worldBossBasic._bossType );
		SetProgreesBar();
	}

	/// <summary>
	/// RemainPoint
	/// </summary>

	void SetRemainPoint( WorldBossType _type )
	{
		int	_changePoint = 0;

		switch(_type)
		{
		case WorldBossType.WBT_ATTACK:
			{
				// Attack bosses show health minus WorldBossManager.PlayPoint, e.g. 10000 health
				// and 1200 points show 8800. Defence bosses show raw health, and any other type
				// shows 0.
				_changePoint = WorldBossManager.BossInfo.CurrentHealth - WorldBossManager.PlayPoint;
				break;
			}
		case WorldBossType.WBT_DEFENCE:
			{
				_changePoint = WorldBossManager.BossInfo.CurrentHealth;
				break;
			}
		}

		OnChangePoint( _changePoint );

	}

	/// <summary>
	/// ProgreesBar
	/// </summary>

	void SetProgreesBar()
	{
		// Looks the type entry up again rather than using the cached field.
		WorldBossTypeBasic _worldBossTypeBasic = WorldBossData.GetWorldBossTypeBasic( _worldBossBasic._bossType );

		if( null == _worldBossTypeBasic )
			return;

		_objectProgressImage.SendMessage( "ChangeSpriteByPath", _worldBossTypeBasic._bossProgressGaugeImagePath );

		float _rate = WorldBossManager.BossInfo.GetHealthRate();

		_uiProgressBar.value = _rate;
		// The rate is truncated to a whole percent, e.g. 0.456 shows 45%.
		_objectProgressRate.SendMessage( "SetText", string.Format( "{0}%", ( (int)(_rate * 100f) ) ) );
	}

	/// <summary>
	/// 수치 변경시 처리 ( 색상, 스케일 작동 )
	/// </summary>
	/// <param name="_changePoint"></param>
	void OnChangePoint( int _changePoint )
	{
		if( _isFirst == false )
		{
			_isFirst		= true;
			_currentPoint	= _changePoint;
			
			_objectRemainPoint.SendMessage( "SetText", _currentPoint.ToString() );
			
			return;
		}
		
		// A running count is stopped and restarted toward the new target. The coroutine reads
		// _currentPoint before its first yield, so updating the field afterwards makes it count
		// from the old value.
		if( _currentPoint != _changePoint )
		{
			StopCoroutine( "UpdateText" );
			StartCoroutine( "UpdateText", _changePoint );
			
			gameObject.SendMessage( "StartRepeatScale" );
			
			_currentPoint	= _changePoint;
		}
	}

	IEnumerator UpdateText( int _targetPoint )
	{
		float	_timeSec	= 1f;
		float	_currentTime= 0f;

		int _prev = _currentPoint;
		int _current = _prev;

		while( true )
		{
			_currentTime += Time.deltaTime;

			if( _currentTime >= _timeSec )
			{
				// At the end it prints _currentPoint, which by then holds the target, so the last
				// frame lands on the exact value.
				_objectRemainPoint.SendMessage( "SetText", _currentPoint.ToString() );
				break;
			}

			float	_rate	= _currentTime / _timeSec;

			// Linear step, e.g. from 1000 to 800 at half a second: 1000 + (int)(-200 * 0.5) = 900.
			_current = _prev + (int)( ( _targetPoint - _prev ) * _rate );

			_objectRemainPoint.SendMessage( "SetText", _current.ToString() );
			yield return null;
		}
		
		// Stops the scale effect started in OnChangePoint. A count stopped early by a newer change
		// skips this line and leaves it to the restarted count.
		gameObject.SendMessage( "StopRepeatScale" );
	}
	
}

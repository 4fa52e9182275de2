/*
 * Runs a loading screen that survives the scene change. Start picks a layout, label and end delay
 * from the target level, gathers the characters to preload, and starts one loading coroutine. That
 * coroutine raises the panel alpha and loads the scene while filling the gauge. It then runs the
 * per-level data and sound preloads, frees memory, and preloads each listed character over the
 * rest of the gauge. After a short pause the panel fades, the object destroys itself and
 * completion is reported. The setup methods and the coroutines share the character list and the
 * current progress value.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class EnterLoading : MonoBehaviour
{
	public UIPanel		_panelUI;

	public GameObject	_objectDefaultLoading;
	public GameObject	_objectFirstEntryLoading;
	public GameObject	_objectBattleViewLoading;
	public GameObject	_objectPrologViewLoading;
	public GameObject	_objectWidget;

	public UILabel		_labelNextStage;

	public UILabel		_labelGagueRate;
	public UISprite		_spriteGauge;
	public UISprite		_spriteMarkeGauge;
	/// <summary>
	/// Pixels added to the 24-pixel base width at full progress; for example, 500 gives width 24 at
	/// 0% and 524 at 100%.
	/// </summary>
	public float		_maxGaugeValue;
	/// <summary>
	/// Current gauge fraction from 0 to 1, written by both the scene-load loop and the character
	/// preload loop.
	/// </summary>
	private	float		_curProgressValue;

	/// <summary>
	/// Filled by the scene-specific setup methods and walked by CharInvenLoad after the scene has
	/// loaded.
	/// </summary>
	private List<CharLoadData>	_charLoadList = new List<CharLoadData>();

	/// <summary>
	/// Divisor that turns the character count into its share of the gauge: 200 characters give
	/// 0.25, and 400 or more reach the 0.5 cap.
	/// </summary>
	private readonly float	_splitLoadCharInvenMax = 800f;
	/// <summary>
	/// Number of entries in a row that may load nothing before the preload loop must yield a frame.
	/// </summary>
	private readonly int	_maxCoroutineReturnPassCount = 10;

	/// <summary>
	/// Pause at full gauge before the fade; SceneLoad sets 0.5 for battle and 1 for lobby.
	/// </summary>
	private float		_loadingEndDelaySeconds = 1f;

	// Use this for initialization
	void Start ()
	{
		// DoNotDestroy 상태에서 로딩 씬에 있는 UI들을 없애주기 위한 작업..
		DontDestroyOnLoad( gameObject );

		GameUtil.AddDontDestroyObject( gameObject );

		// Starts fully transparent so the loading coroutine can raise it to full alpha.
		_panelUI.alpha	= 0.0f;

		SceneLoad( LoadingManager.GetLoadLevel() );
	}

	void OnDestroy()
	{
		// Stops any loading coroutine still running before the loading time is logged.
		StopAllCoroutines();
		LoadingManager.LogLoadingSeconds();
	}

	private void FirstLobbySceneCharLoad()
	{
		// Cleared first so entries from an earlier load do not carry over; it is only refilled
		// when the previous level was also the lobby.
		_charLoadList.Clear();

		if( LoadingManager.GetBeforeLoadLevel() == (int)LevelType.LT_LOBBY )
		{
			CharDeckManager.GetEnterLodingDeckInvenList( _charLoadList, false );
			CharacterLoadingManager.instance.RemoveInvenList( _charLoadList );
		}
	}

	private void BattleSceneCharLoad()
	{
		// On low-end devices the list is not cleared, so battle entries are appended to whatever
		// it already holds.
		if( GameUtil.IsLowendDevice() )
		{
			BattlePlayManager.GetEnterLodingInvenList( _charLoadList );
		}
		else
		{
			_charLoadList.Clear();

			// Arena battles leave the list empty, which gives the whole gauge to the scene load.
			if( BattlePlayManager.IsArena() == true )
				return;

			CharDeckManager.GetEnterLodingDeckInvenList( _charLoadList, true );
			BattlePlayManager.GetEnterLodingInvenList( _charLoadList );
		}
	}

	private void SceneLoad( int _loadLevel )
	{
		// Each case enables one layout, sets the label and end delay, and fills the character
		// list; any other level shows no layout and keeps the defaults.
		switch( (LevelType)_loadLevel )
		{
		case LevelType.LT_BATTLE_VIEW:
			_objectWidget.SetActive( true );
			_objectBattleViewLoading.SetActive( true );
			_labelNextStage.text = LocalTextData.GetLocalText( 3 );
			_loadingEndDelaySeconds = 0.5f;

			BattleSceneCharLoad();
			break;

		case LevelType.LT_LOBBY:
			_objectWidget.SetActive( true );

			// Coming from the logo or the prolog shows the first-entry art; any other origin shows
			// the default layout.
			switch( (LevelType)LoadingManager.GetBeforeLoadLevel() )
			{
			case LevelType.LT_LOGO:
				_objectFirstEntryLoading.SetActive( true );
				break;
			case LevelType.LT_PROLOG:
				_objectFirstEntryLoading.SetActive( true );
				break;

			default :
				_objectDefaultLoading.SetActive( true );
				break;
			}

			_labelNextStage.text = LocalTextData.GetLocalText( 2 );
			_loadingEndDelaySeconds = 1f;

			FirstLobbySceneCharLoad();
			break;
			
		case LevelType.LT_PROLOG:
			_objectPrologViewLoading.SetActive( true );
			// The prolog layout runs with the widget hidden and with no character preload.
			_objectWidget.SetActive( false );
			break;
		}

		// Stopping first ensures that only one EnterScene runs at a time.
		StopAllCoroutines();
		StartCoroutine( "EnterScene", _loadLevel );
	}

	private void SceneHalfLoading( int _loadLevel )
	{
		// Runs once the new scene has loaded. Only the lobby reloads buff data, re-sorts the
		// character inventory with the saved sort settings and preloads package windows.
		switch( (LevelType)_loadLevel )
		{
		case LevelType.LT_BATTLE_VIEW:
			break;

		case LevelType.LT_LOBBY:
			BuffInfoData.LoadXML();

			CharInvenManager.CharItemListSortByType(
				new SortInfoData( UserDataManager.CharInventorySortType,
				                 UserDataManager.CharInventorySortDescending,
				                 false,
				                 5 ),
				null );
			
			PreLoadPackageWindow();
			break;
			
		case LevelType.LT_PROLOG:
			break;
		}

		// Sound preload runs for every level and is keyed on the manager's load level, not on the
		// parameter.
		PreLoadSoundAssetBundle();
	}

	private void PreLoadPackageWindow()
	{
		// 이벤트 UI로 쓰이는 시점과 패키지 UI로 쓰이는 시점이 다를 수 있으니
		// 우선은 리스트에 있는 패키지 프리팹들을 몽땅 다 프리로드를 해주도록 한다.
		List<FestivalDataBasic> festivalDataList = FestivalData.GetFestivalDataBasicList();
		if( festivalDataList != null )
		{
			int resultCount = 0;

			for( int i = 0, count = festivalDataList.Count; i < count; ++i )
			{
				// Names that are empty or "none" have no window to preload; only successful
				// preloads are counted for the log.
				if( string.IsNullOrEmpty( festivalDataList[ i ].LocaleWindowPrefabName ) == true )
					continue;

				if( festivalDataList[ i ].LocaleWindowPrefabName.CompareTo( "none" ) == 0 )
					continue;

				resultCount += ResourceManager.PreLoad( BundleType.Prefab, festivalDataList[ i ].LocaleWindowPrefabName ) == true ? 1 : 0;
			}

			GameUtil.Log( "PreLoadPackageWindow PreLoad Count = " + resultCount.ToString() );
		}
	}

	private void PreLoadSoundAssetBundle()
	{
		List<PreLoadDataBasic> loadDataList = PreLoadData.GetPreLoadDataListByLevelType( (LevelType)LoadingManager.GetLoadLevel() );
		if( loadDataList != null )
		{
			for( int i = 0, count = loadDataList.Count; i < count; ++i )
				ResourceManager.PreLoadAudio( BundleType.Effect_Sound, loadDataList[ i ]._fileName );

			GameUtil.Log( "Sound PreLoad Count = " + loadDataList.Count.ToString() );
		}
	}

	private void SceneLoadComplete()
	{
		// Removed from the kept-alive registry that Start added it to, then destroyed after 0.1
		// seconds, which triggers OnDestroy.
		GameUtil.RemoveDontDestroyObject( gameObject );
		DestroyObject( gameObject, 0.1f );

		LoadingManager.LoadingComplete();

		if( WebServerModule.instance != null )
			WebServerModule.instance.ReserveErrorMessage();
	}

	IEnumerator UnloadMemory()
	{
		// Low-end devices first clear the resource manager's loaded list. Each step yields a
		// frame, which spreads the cleanup over several frames.
		if( GameUtil.IsLowendDevice() == true ||
		    GameUtil.IsLowendMemoryDevice() == true )
		{
			ResourceManager.ResourceLoadedListClearCheck( true );
			yield return null;
			GameUtil.Log( "UnloadMemory : ResourceManager.ResourceLoadedListClearCheck( true )" );
		}

		Resources.UnloadUnusedAssets();
		yield return null;
		GameUtil.Log( "UnloadMemory : Resources.UnloadUnusedAssets" );

		GC.Collect();
		yield return null;
		GameUtil.Log( "UnloadMemory : System.GC.Collect" );
	}

	IEnumerator EnterScene( int _loadLevel )
	{
		// Fade Out
		while( _panelUI.alpha != 1.0f )
		{
			// Alpha rises at 5 per second, so going from 0 to full takes about 0.2 seconds;
			// MoveTowards lands exactly on 1, which ends the loop.
			_panelUI.alpha = Mathf.MoveTowards( _panelUI.alpha, 1.0f, Time.deltaTime * 5f );

			yield return null;
		}

		float	charLoadRate = 0f;
		float	sceneLoadRate = 0f;

		// With no characters the scene load owns the whole gauge. Otherwise the character share is
		// count/800 capped at 0.5, so 200 characters give 0.25 and leave 0.75 to the scene.
		if( _charLoadList.Count == 0 )
		{
			charLoadRate	= 0f;
			sceneLoadRate	= 1f;
		}
		else
		{
			charLoadRate	= Mathf.Min( 0.5f
			                            , (float)_charLoadList.Count / _splitLoadCharInvenMax );

			sceneLoadRate	= 1f - charLoadRate;
		}

		GameUtil.Log( "EnterLoading : " + charLoadRate + ", " + sceneLoadRate );

		// load( 로딩 => 프롤로그, 프롤로그 => 로비, 로비 => 배틀 )
		AsyncOperation _async = SceneManager.LoadSceneAsync( _loadLevel );

		// Scene progress fills only the scene share, so progress 0.5 with a share of 0.75 shows
		// 37%. The try block keeps a UI error from ending the coroutine.
		while( !_async.isDone )
		{
			try
			{
				_curProgressValue = _async.progress * sceneLoadRate;
			
				_labelGagueRate.text			= ( (int)( _curProgressValue * 100f ) ).ToString() + "%";
				_spriteGauge.width				= (int)( 24f + _maxGaugeValue * _curProgressValue );
				_spriteMarkeGauge.fillAmount	= _curProgressValue;
			}
			catch( Exception ex )
			{
				GameUtil.Log( "EnterScene Exception : " + ex.Message );
			}

			yield return true;
		}

		// The steps run in order: data and sound preloads, then the memory unload, then the
		// character preload, each finishing before the next starts.
		SceneHalfLoading( _loadLevel );

		yield return StartCoroutine( "UnloadMemory" );

		yield return StartCoroutine( CharInvenLoad( sceneLoadRate, charLoadRate ) );

		// Forces the gauge to full, since the character loop stops one step short of 100% and
		// never runs on an empty list.
		_labelGagueRate.text					= "100%";
		_spriteGauge.width						= (int)( 24.0f + _maxGaugeValue );
		_spriteMarkeGauge.fillAmount			= 1.0f;

		yield return new WaitForSeconds( _loadingEndDelaySeconds );

		// Fade In
		while( _panelUI.alpha != 0.0f )
		{
			// Alpha falls at about 3.33 per second (0.3/0.09), so the fade takes roughly 0.3
			// seconds.
			_panelUI.alpha = Mathf.MoveTowards( _panelUI.alpha, 0.0f, Time.deltaTime * 0.3f/0.09f );

			yield return null;
		}

		SceneLoadComplete();
	}

	/// <summary>
	/// Follows the same sequence as EnterScene but loads the scene synchronously, so no scene
	/// progress is shown and the character preload spans the gauge from 0 to 1.
	/// </summary>
	IEnumerator DirectEnterScene( int _loadLevel )
	{
		// Fade Out
		while( _panelUI.alpha != 1.0f )
		{
			_panelUI.alpha = Mathf.MoveTowards( _panelUI.alpha, 1.0f, Time.deltaTime * 5f );

			yield return null;
		}

		SceneManager.LoadScene( _loadLevel );

		SceneHalfLoading( _loadLevel );

		yield return StartCoroutine( "UnloadMemory" );

		yield return StartCoroutine( CharInvenLoad( 0.0f, 1.0f ) );

		_labelGagueRate.text					= "100%";
		_spriteGauge.width						= (int)( 24.0f + _maxGaugeValue );
		_spriteMarkeGauge.fillAmount			= 1.0f;

		yield return new WaitForSeconds( _loadingEndDelaySeconds );

		// Fade In
		while( _panelUI.alpha != 0.0f )
		{
			_panelUI.alpha = Mathf.MoveTowards( _panelUI.alpha, 0.0f, Time.deltaTime * 0.3f/0.09f );

			yield return null;
		}

		SceneLoadComplete();
	}

	IEnumerator CharInvenLoad( float _sceneRate, float _charRate )
	{
		// An empty list returns at once and leaves the gauge to the caller's 100% fill.
		if( _charLoadList.Count == 0 )
			yield break;

		int _coroutineReturnPassCount = 0;
		int _count = _charLoadList.Count;
		for( int i = 0;i < _count;++i )
		{
			bool isLoad = false;
			// Entries with no character data or a negative grow type load nothing but still
			// advance the gauge.
			if( _charLoadList[ i ].GetCharBasic() != null &&
			    _charLoadList[ i ].GetCharBasic()._growType >= 0 )
			{
				// Low entries preload only the idle bone, the idle effect and the first skill
				// projectile prefabs; others use the full character preload. A null skill skips
				// the gauge update and the yield for that entry.
				if( _charLoadList[ i ].GetCharLoadType() == CharLoadType.CLT_LOW )
				{
					CharBasic _charBasic = _charLoadList[ i ].GetCharBasic();
					if( _charBasic == null )
						continue;

					if( ResourceManager.PreLoad( BundleType.Prefab, _charBasic.GetCharDesignBasic( _charLoadList[i].GetCostumeCode())._idleBone ) == true )
						isLoad = true;

					if( ResourceManager.PreLoad( BundleType.Prefab, _charBasic.GetCharDesignBasic( _charLoadList[i].GetCostumeCode())._idleEffect ) == true )
						isLoad = true;

					SkillBasic _skillBasic = _charLoadList[ i ].GetSkillBasic();
					if( _skillBasic == null )
						continue;

					if( ResourceManager.PreLoad( BundleType.Prefab, _skillBasic.GetSkillDesignBasic( 0 )._projectilesName ) == true )
						isLoad = true;
				}
				else
				{
					if( ResourceManager.PreLoadCharResource( _charLoadList[ i ].GetCharBasic()
					                                        , _charLoadList[ i ].GetSkillBasic()
					                                        , _charLoadList[ i ].GetCostumeCode()) == true )
					{
						isLoad = true;
					}
				}
			}
			
			// Gauge position before this entry: with a scene share of 0.75, a character share of
			// 0.25 and 200 entries, entry 100 shows 0.875.
			_curProgressValue = _sceneRate + (float)i / _count * _charRate;

			_labelGagueRate.text			= ( (int)( _curProgressValue * 100f ) ).ToString() + "%";
			_spriteGauge.width				= (int)( 24f + _maxGaugeValue * _curProgressValue );
			_spriteMarkeGauge.fillAmount	= _curProgressValue;

			// Yields after any entry that loaded something, or after 12 entries in a row that
			// loaded nothing, because the counter must exceed 10.
			if( isLoad == true ||
				_coroutineReturnPassCount > _maxCoroutineReturnPassCount )
			{
				_coroutineReturnPassCount = 0;
				yield return null;
			}
			else
			{
				_coroutineReturnPassCount++;
			}
		}
	}
}

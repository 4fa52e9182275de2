/*
 * Holds festival and package popup state for the scene and opens their windows. A window for a
 * festival index is taken from a per-index table, from the preset default windows by prefab name,
 * or loaded from a bundle under the modal parent, and then cached. Automatic popups run as a
 * sequence. CheckPopup (optionally gated by a minimum number of minutes since the time last stored
 * for the location) or CheckExceptionPopup fills the queue and raises the show flag. Each
 * ShowPopup call then opens one window and advances a per-location sequence until a cap or the
 * queue end is reached, after which the week boost popup is tried. Other members answer reward and
 * new-badge queries per package type and hold flags read by the attendance and roulette screens.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Pairs the way the festival window was opened with an optional festival entry. OpenWindow
/// delivers it to the festival window by message.
/// </summary>
public struct ExtendFestivalWindowOpenData
{
    public FestivalWindowOpenType _type;
    public FestivalDataBasic _basic;

    public ExtendFestivalWindowOpenData( FestivalWindowOpenType _type, FestivalDataBasic _basic )
    {
        this._type = _type;
        this._basic = _basic;
    }
}

public class FestivalManager : MonoBehaviour
{
    static FestivalManager _instance = null;
    /// <summary>
    /// Found lazily through the GameObject named _FestivalManager and then cached. When neither the
    /// object nor the component exists, it logs and returns null.
    /// </summary>
    public static FestivalManager Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject find = GameObject.Find("_FestivalManager");
                if (find != null)
                {
                    _instance = find.GetComponent<FestivalManager>();
                }
            }

            if (_instance == null)
            {
                GameUtil.Log("FestivalManager is null");
                return null;
            }

            return _instance;
        }
    }

    AutoPopupLocation _currentAutoPopupLocation = AutoPopupLocation.APL_MAX;
    public AutoPopupLocation CurrentAutoPopupLocation
    {
        get { return _currentAutoPopupLocation; }
        set { _currentAutoPopupLocation = value; }
    }

    bool _isNewbieAttendanceComplete = false;
    public bool IsNewbieAttendanceComplete
    {
        get { return _isNewbieAttendanceComplete; }
        set { _isNewbieAttendanceComplete = value; }
    }

    bool _isNewbieAttendanceReward = false;
    public bool IsNewbieAttendanceReward
    {
        get { return _isNewbieAttendanceReward; }
        set { _isNewbieAttendanceReward = value; }
    }

    int _beforeNewbieAttendanceCount = 0;
    public int BeforeNewbieAttendanceCount
    {
        get { return _beforeNewbieAttendanceCount; }
        set { _beforeNewbieAttendanceCount = value; }
    }

    /// <summary>
    /// While true, list item clicks and the festival window's close button are ignored.
    /// </summary>
    bool _isRouletteEvent = false;
    public bool IsRouletteEvent
    {
        get { return _isRouletteEvent; }
        set { _isRouletteEvent = value; }
    }

    public GameObject _objectModalParent;
    public GameObject _objectFestivalWindow;
    public GameObject[] _objectDefaultWindow;

    bool _isShowPackagePopup = false;
    /// <summary>
    /// Number of popups opened in the current automatic run. It is reset to 0 whenever the run
    /// ends.
    /// </summary>
    int _popupOpenCount = 0;
    /// <summary>
    /// Entries queued for the current automatic run. A null value means there is nothing to show.
    /// </summary>
    List<FestivalDataBasic> _autoPopupList = null;

    /// <summary>
    /// Window objects cached by festival index. OpenWindowModal and GetPackageWindow fill it.
    /// </summary>
    Dictionary<int, GameObject> _festivalWindowTable = new Dictionary<int, GameObject>();

    public bool CheckDisplayPackage( GoodsDataBasic _data )
    {
        // Display type -1 always shows the package, and -2, -3 and -4 always hide it. Any other
        // value defers to whether the goods index belongs to a valid package.
        if( _data._displayType == -1 )
        {
            return true;
        }
        else if( _data._displayType == -2 || _data._displayType == -3 || _data._displayType == -4 )
        {
            return false;
        }

        return FestivalData.IsVaildPackageByGoodsIndex( _data._index );
    }

    public void OpenWindow( ExtendFestivalWindowOpenData _data )
    {
        if( _objectFestivalWindow != null )
        {
            _objectFestivalWindow.SetActive( true );
            _objectFestivalWindow.SendMessage( "SetFestivalWindowByExtend", _data ); 
        }
    }

    public void OpenWindowModal( int _festivalIndex, bool _isReShowButton = true )
    {
        GameObject _window = null;
        if( _festivalWindowTable.ContainsKey( _festivalIndex ) )
        {
            _window = _festivalWindowTable[_festivalIndex];
        }
        else
        {
            _window = CreateWindow( _festivalIndex );
            // Only non-null windows are cached, so a failed creation is tried again on the next
            // call.
            if( _window != null ) _festivalWindowTable.Add( _festivalIndex, _window );
        }

        if( _window != null )
        {
			// Entry data is looked up again on every open, even for a cached window, and
			// SetReShowButton is sent before OpenWindowModal.
			FestivalDataBasic _basic = FestivalData.GetFestivalDataBasicByIndex( _festivalIndex );
			_window.SetActive( true );
			_window.SendMessage( "SetReShowButton", _isReShowButton );
			_window.SendMessage( "OpenWindowModal", _basic );
        }
    }

    public GameObject GetPackageWindow( int _festivalIndex )
    {
        if( _festivalWindowTable.ContainsKey( _festivalIndex ) )
        {
            return _festivalWindowTable[_festivalIndex];
        }

        // This path caches whatever CreateWindow returns, null included. Later calls for that
        // index then return the cached value without creating again.
        _festivalWindowTable.Add( _festivalIndex, CreateWindow( _festivalIndex ) );
        return _festivalWindowTable[_festivalIndex];
    }

    /// <summary>
    /// The first four types defer to PackageManager with the given entry. The character event
    /// mission type is true when a festival entry exists for it and any mission of the character
    /// event term is in the clear state. Every other type returns false.
    /// </summary>
    public bool IsGetReward( FestivalPackageType _packageType, FestivalDataBasic _basic = null )
    {
        switch( _packageType )
        {
        case FestivalPackageType.FPT_ROULETTE:
        case FestivalPackageType.FPT_LEVELUP1:
        case FestivalPackageType.FPT_LEVELUP2:
        case FestivalPackageType.FPT_DAY_MEMORY:
            if( PackageManager.IsGetReward( _packageType, _basic ) )
            {
                return true;
            }
            break;
		case FestivalPackageType.FPT_CHAR_EVENT_MISSION:
			{
				FestivalDataBasic _festivalData = FestivalData.GetFestivalDataBasicByPackageType( (int)_packageType );
				if( _festivalData != null )
				{
					List<MissionInvenBasic> _list = MissionManager.GetMissionInvenBasicListByTerm( (int)MissionTermType.MTT_CHAR_EVENT );
					if( _list != null )
					{
						for( int i = 0; i < _list.Count; ++i )
						{
							if( _list[i].GetMissionInvenState() == MissionInvenState.MIS_CLEAR )
							{
								return true;
							}
						}
					}
				}
				
				break;
			}
        }

        return false;
    }

    /// <summary>
    /// Only the update notice type can report new content, and every other type returns false.
    /// </summary>
    public bool IsNewCheck( FestivalPackageType _type )
    {
        switch( _type )
        {
            case FestivalPackageType.FPT_UPDATE_NOTICE:
                if( UpdateEventNoticeData.IsNewUpdateEventNotice() )
                {
                    return true;
                }
                break;
        }

        return false;
    }

    public bool IsShowPackagePopup
    {
        get { return _isShowPackagePopup; }
        set { _isShowPackagePopup = value; }
    }

    public void CheckPopup( AutoPopupLocation _autoPopupLocation, bool _isCheckTime = true )
    {
        // The location is stored first because CheckTime reads it to find the saved time.
        _currentAutoPopupLocation = _autoPopupLocation;
        if( _isCheckTime == true )
        {
            if( CheckTime() == false )
            {
                // The show flag is left as it was. If it is still set, the next ShowPopup finds no
                // queue, ends the run and tries the week popup.
                _autoPopupList = null;
                return;
            }
        }

        _isShowPackagePopup = true;
        _autoPopupList = FestivalData.GetAutoPopupList();
    }
    
    public void CheckExceptionPopup( AutoPopupLocation _autoPopupLocation )
    {
        _currentAutoPopupLocation = _autoPopupLocation;

        _isShowPackagePopup = true;
        // Exception popups either start the queue or are appended to the existing one, so both
        // kinds can be shown in one run. Appending does not skip entries already queued.
        if( _autoPopupList == null )
        {
            _autoPopupList = FestivalData.GetExceptionPopupList();
        }
        else
        {
            List<FestivalDataBasic> _exceptionList = FestivalData.GetExceptionPopupList();
            for( int i = 0, _max = _exceptionList.Count; i < _max; ++i )
            {
                _autoPopupList.Add( _exceptionList[i] );
            }
        }
    }

    public void ShowPopup()
    {
        if( _isShowPackagePopup == false )
        {
            return;
        }

        if( _autoPopupList != null )
        {
            // The run ends when the count reaches either the configured maximum or the queue size.
            // For example, a maximum of 3 opens 3 popups when 5 are queued, but only 2 when 2 are
            // queued.
            if( _popupOpenCount >= FestivalData.GetMaxOpenCount() || _popupOpenCount >= _autoPopupList.Count )
            {
                _popupOpenCount = 0;
                _isShowPackagePopup = false;
                OpenWeekPopup();

                return;
            }

            // The sequence is stored per location and wraps to 0 once it passes the queue end.
            // With 3 queued, a stored 3 opens entry 0 and stores 1.
            int _sequence = PackageManager.GetAutoPopupSequence( _currentAutoPopupLocation );
            if( _sequence >= _autoPopupList.Count )
            {
                _sequence = 0;
            }

            OpenWindowModal( _autoPopupList[_sequence]._index, _autoPopupList[_sequence]._isReShowButton );

            _popupOpenCount++;
            PackageManager.SetAutoPopupSequence( _currentAutoPopupLocation, _sequence + 1 );
        }
        else
        {
            // Having no queue at all still ends the run and tries the week popup.
            _popupOpenCount = 0;
            _isShowPackagePopup = false;
            OpenWeekPopup();
            return;
        }
    }

    void OpenWeekPopup()
    {
        // Shows the week popup only when the global week check returns false and an entry exists
        // for the saved week.
        if( !WeekBoostData.CheckGlobalWeekData() )
        {
            WeekBoostDataBasic _basic = WeekBoostData.GetWeekBoostDataBasicByHappenDay( WeekBoostData._saveWeek );
            if( _basic == null )
            {
                return;
            }
            if( FindObjectManager.instance != null )
            {
                FindObjectManager.instance.SetWeekObjectPopup( _basic );
            }            
        }
    }

    /// <summary>
    /// Elapsed ticks divided by 10,000,000 give seconds, then by 60 give minutes, truncated to an
    /// int, so 150 s gives 2. With a stored time, the check passes only once at least
    /// GetPopupShowMinute minutes have passed, while a stored 0 always passes. A pass stores the
    /// current time, which restarts the interval.
    /// </summary>
    bool CheckTime()
    {
        long _saveTime = PackageManager.GetAutoPopupTime( _currentAutoPopupLocation );
        if( _saveTime != 0 )
        {
            GameUtil.Log( "FestivalManager - CheckTime Reduce Time : " + ( ( DateTime.Now.Ticks - _saveTime ) / 10000000f / 60f ) );
            int _minute = (int)( ( DateTime.Now.Ticks - _saveTime ) / 10000000f / 60f );
            if( FestivalData.GetPopupShowMinute() > _minute )
            {
                return false;
            }
        }

        PackageManager.SetAutoPopupTime( _currentAutoPopupLocation, DateTime.Now.Ticks );
        return true;
    }

    GameObject GetDefaultWindow( FestivalDataBasic _basic )
    {
        // Matches preset windows by object name against the entry's _windowPrefabName. Null slots
        // are skipped, and null is returned when nothing matches.
        for( int i = 0, _max = _objectDefaultWindow.Length; i < _max; ++i )
        {
            if( _objectDefaultWindow[i] == null )
            {
                continue;
            }

            if( _objectDefaultWindow[i].name.CompareTo( _basic._windowPrefabName ) == 0 )
            {
                return _objectDefaultWindow[i];
            }
        }

        return null;
    }

    GameObject CreateWindow( int _festivalIndex )
    {
        GameObject _window = null;
        FestivalDataBasic _festivalDataBasic = FestivalData.GetFestivalDataBasicByIndex( _festivalIndex );
        if( _festivalDataBasic == null )
        {
            GameUtil.Log( "_festivalDataBasic is null Index : " + _festivalIndex );
            return null;
        }

        // An empty name or the literal "none" means the entry has no window. The default lookup
        // below matches on _windowPrefabName, while the bundle load uses LocaleWindowPrefabName.
        if( string.IsNullOrEmpty( _festivalDataBasic.LocaleWindowPrefabName ) || _festivalDataBasic.LocaleWindowPrefabName.CompareTo( "none" ) == 0 )
        {
            GameUtil.Log( "CreateWindow - WindowPrefabName none or Empty Index " + _festivalIndex );
            return null;
        }

        _window = GetDefaultWindow( _festivalDataBasic );
        if( _window != null )
        {
            return _window;
        }

        _window = ResourceManager.LoadBundleToGameObject( BundleType.Prefab, _festivalDataBasic.LocaleWindowPrefabName );
        // A loaded window is placed under the modal parent at its origin with unit scale.
        _window.transform.parent = _objectModalParent.transform;
        _window.transform.localScale = Vector3.one;
        _window.transform.localPosition = Vector3.zero;

        ModalWindow _modalWindow = GameUtil.GetSafeComponent<ModalWindow>( _window );
        ManagerModals _manager = GameUtil.GetSafeComponent<ManagerModals>( _objectModalParent );

        // Both the window's ModalWindow and the parent's ManagerModals are required, otherwise
        // null is returned.
        if( _modalWindow == null || _manager == null )
        {
            GameUtil.Log( "ModalWindow : " + _modalWindow + " ManagerModals : " + _manager );
            return null;
        }

        // Links the window to the modal manager and registers it with MainQuestHelper as a dynamic
        // active object.
        _modalWindow._parent = _manager;
        MainQuestHelper.instance.AddDynamicActiveObject( _window );

        return _window;
    }
}

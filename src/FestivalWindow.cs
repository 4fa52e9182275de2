/*
 * Hosts one festival page at a time inside the festival window. Opening a page gets that
 * festival's window from FestivalManager, disables its ModalWindow component, shows it at _pagePos
 * and, for most types, sends it the data and this window as owner. Closing the page or disabling
 * this window hides the page, resets its position and enables ModalWindow again. MoveScreenIn and
 * MoveScreenOut move the page between _pagePos and a far off-screen point, and extended open
 * requests are passed on to the grid object.
 */
using UnityEngine;

public class FestivalWindow : MonoBehaviour
{
    public GameObject _objectGrid;
    public GameObject _objectItemListPanel;
	GameObject _objectCurrentWindow = null;

    public Vector3 _pagePos = Vector3.zero;
    /// <summary>
    /// A point far to the left, used to take the page off screen without deactivating it.
    /// </summary>
    Vector3 _outPos = new Vector3( -10000f, 0, 0 );


    public void OnClickClose()
    {
        if( FestivalManager.Instance.IsRouletteEvent ) return;
        gameObject.SendMessage( "OnClose" );
    }
    
    /// <summary>
    /// Every enable starts with no page and the grid shown, and registers this window with the back
    /// button manager.
    /// </summary>
    void OnEnable()
    {
        _objectCurrentWindow = null;
        _objectGrid.SetActive( true );

        BackButtonManager.OpenWindow( gameObject );
    }
    
    void OnDisable()
    {        
		CloseCurrentWindow();

        BackButtonManager.CloseWindow( gameObject );
    }

    void MoveScreenIn()
    {
        if( _objectCurrentWindow != null ) _objectCurrentWindow.transform.localPosition = _pagePos;
    }

    void MoveScreenOut()
    {
        if( _objectCurrentWindow != null ) _objectCurrentWindow.transform.localPosition = _outPos;
    }

    void OpenDefaultItem()
    {
		SetFestivalWindowByExtend( new ExtendFestivalWindowOpenData( FestivalWindowOpenType.MAIN_LOBBY, null ) );
    }

    void SetFestivalWindowByExtend( ExtendFestivalWindowOpenData _data )
    {
		if( _objectGrid != null ) _objectGrid.SendMessage( "SetExtendWindowOpenData", _data );
    }
    
    void OpenWindow( FestivalDataBasic _basic )
    {
        GameUtil.Log( "!!!!!! FestivalWindow - Open EventPage Index " + _basic._index + " PopupType " + _basic._popupType );
        // Any page already shown is closed first, so only one page is ever hosted.
        CloseCurrentWindow();

        GameObject _window = FestivalManager.Instance.GetPackageWindow( _basic._index );
        if( _window != null )
        {
            ModalWindow modalWindow = _window.GetComponent<ModalWindow>();
            if( modalWindow != null )
            {
                // The page is shown inside this window, so its ModalWindow component stays off
                // until CloseCurrentWindow turns it back on.
                modalWindow.enabled = false;
            }

            _window.SetActive( true );
            _window.transform.localPosition = _pagePos;

            _objectCurrentWindow = _window;

			switch( (FestivalPackageType)_basic._popupType )
			{
			// Select-type pages receive neither OpenWindow nor SetOwnerWindow. They are only
			// activated and positioned.
			case FestivalPackageType.FPT_DOMINUSOCTO_SELECT:
			case FestivalPackageType.FPT_DOMINUSOCTO_SOULITEM_SELECT:
			case FestivalPackageType.FPT_SIXDEVILSTAR_SELECT:
			case FestivalPackageType.FPT_SIXDEVILSTAR_SOULITEM_SELECT:
				break;
			default:
				_objectCurrentWindow.SendMessage( "OpenWindow", _basic );
				_objectCurrentWindow.SendMessage( "SetOwnerWindow", gameObject );
				break;
			}
        }
    }

    void CloseCurrentWindow()
    {
        if( _objectCurrentWindow != null )
        {
            // Undoes the _pagePos placement before hiding, so the object is back at the origin if
            // it is later opened as a modal.
            _objectCurrentWindow.transform.localPosition = Vector3.zero;
            _objectCurrentWindow.SetActive( false );

            ModalWindow modalWindow = _objectCurrentWindow.GetComponent<ModalWindow>();
            if( modalWindow != null )
            {
                modalWindow.enabled = true;
            }

            _objectCurrentWindow = null;
        }
    }
}

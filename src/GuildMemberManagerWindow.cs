/*
 * Lays out the member management window according to the viewer's guild position. A master sees
 * every tab button in a row, a sub-master sees only the second button moved to the origin, and
 * anyone else closes the window at once. After layout it asks the tab window to select the
 * starting tab given by the window data. Closing asks the data's object to refresh its guild info
 * and then hides this window.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildMemberManagerWindow : MonoBehaviour {
    
    public          GameObject      _objectGuildWindow;

    public          List<GameObject> _objectTabButtonList;
    public          GameObject      _objectTabWindow;
    /// <summary>
    /// Horizontal spacing between tab buttons; with 172, button 2 sits at x = 344.
    /// </summary>
    public          float           _distance = 172.0f;

    private         GuildMemberManagerWindowData        _windowData;

    private void OpenMembermanagerWindow( GuildMemberManagerWindowData _data )
    {
        _windowData = _data;
        SetMemberPosition( _windowData.GetMyPosition() );
    }

    private void SetMemberPosition( GuildMemberPosition _posType )
    {
        switch( _posType )
        {
        case GuildMemberPosition.GMP_MASTER:
            {
                for( int i = 0, max = _objectTabButtonList.Count; i < max; ++i )
                {
					_objectTabButtonList[i].SetActive( true );
                    Transform _tr   = _objectTabButtonList[i].transform;
                    _tr.localPosition = new Vector3( (i*_distance), 0f, 0f );
                }
            }
            break;
        case GuildMemberPosition.GMP_SUB_MASTER:
            {
                // This case assumes at least two buttons. Only the second is shown, at the origin.
                _objectTabButtonList[0].SetActive( false );
                _objectTabButtonList[1].SetActive( true );
                Transform _tr   = _objectTabButtonList[1].transform;
                _tr.localPosition   = Vector3.zero;
            }
            break;
        default:
            // Any other position, including the waiting position that GetMyPosition returns when
            // the user's own entry is missing, closes the window. The return skips tab selection.
            OnClose();
            return;
        }
        SelectTabIndex( _windowData.GetSelectTabIndex() );
    }

    private void SelectTabIndex( int _index )
    {
        // If the tab window is not active in the hierarchy, no starting tab is selected.
        if( _objectTabWindow.activeInHierarchy )
        {
            _objectTabWindow.SendMessage( "OnFixedSelect", _index );
        }
    }

    public void OnClose()
    {
        // Reads _windowData, so OpenMembermanagerWindow must have run first.
        if( _windowData._object != null && _windowData._object.activeInHierarchy )
        {
            _windowData._object.SendMessage( "UpdateMyGuildInfo" );
        }
        this.gameObject.SetActive( false );
    }

    private void OnChangeGuildMaster()
    {
        _objectGuildWindow.SendMessage( "GetGuildInfo" );
    }
}

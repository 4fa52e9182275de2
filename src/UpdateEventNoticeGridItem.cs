/*
 * Shows one update event notice with a title, contents and a shortcut button. The button is
 * visible only when the notice's window type lies between the quest window and the chaotic moon
 * type, inclusive. A shortcut click passes the notice to the trigger object set through
 * SetEventTrigger, but only while that object is active in the hierarchy and notice data has been
 * set.
 */
using UnityEngine;

public class UpdateEventNoticeGridItem : MonoBehaviour
{
    public GameObject _objectTitle = null;
    public GameObject _objectContents = null;
    public GameObject _objectShortCutButton = null;

    GameObject _objectEventTrigger = null;
    UpdateEventNoticeBasic _updateEventNoticeBasic = null;


    public void OnClickShortCut()
    {
        if( _objectEventTrigger != null && _objectEventTrigger.activeInHierarchy )
        {
            if( _updateEventNoticeBasic == null ) return;

            _objectEventTrigger.SendMessage( "OnClickShortCut", _updateEventNoticeBasic );
        }
    }

    void SetEventTrigger( GameObject _objectEventTrigger )
    {
        this._objectEventTrigger = _objectEventTrigger;
    }

    void SetData( UpdateEventNoticeBasic _basic )
    {
        // Null data is ignored, which leaves any earlier contents in place.
        if( _basic == null ) return;

        _updateEventNoticeBasic = _basic;

        _objectTitle.SendMessage( "SetText", _updateEventNoticeBasic._titleText );
        _objectContents.SendMessage( "SetText", _updateEventNoticeBasic._contentsText );

        SetShortCutButton();
    }

    void SetShortCutButton()
    {
        bool _visible = ( _updateEventNoticeBasic._windowType >= (int)WindowType.WT_QUEST_WINDOW ) && ( _updateEventNoticeBasic._windowType <= (int)WindowType.WT_CHAOTIC_MOON );

        _objectShortCutButton.SetActive( _visible );
    }
}

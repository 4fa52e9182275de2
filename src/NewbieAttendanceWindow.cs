/*
 * Builds and runs the newbie attendance package window. Init creates a character marker and one
 * grid item per slot transform. Each enable fills the items from the attendance table and the
 * user's counts, places the character, may start the reward viewer and sets the NPC. When the
 * stored previous count is higher than the current one, the character moves from the old slot back
 * to the current slot and gets its speech balloon on arrival; otherwise it is placed directly and
 * the balloon is set. The viewer calls OnFillAction back, which plays the fill animation on the
 * item for the rewarded day.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class NewbieAttendanceWindow : PackageWindowBase
{
    public Transform[] _transformGridItem;
    public GameObject _objectBalloonText;

    public Vector3 _balloonPos;

    GameObject _objectMasterChar;
    List<GameObject> _objectGridItemList;

    public float _charBackMoveSec = 0.5f;
    Vector3 _targetMovePos = Vector3.zero;



    public override void Init()
    {
        _objectGridItemList = new List<GameObject>();
        
        _objectMasterChar = GameObject.Instantiate( Resources.Load( "Prefabs/PackageGUI/PackageChar", typeof( GameObject ) ) as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
        // Moves the instantiated character to the GUI layer.
        GameUtil.ObjectLayerChange( _objectMasterChar.transform, LayerMask.NameToLayer( "GUI" ) );

        if( _transformGridItem != null && _objectMasterChar != null )
        {
            // Giving the character the same parent as the slot transforms lets SetCharPosition
            // copy slot localPositions onto it directly.
            _objectMasterChar.transform.parent = _transformGridItem[0].parent;
            _objectMasterChar.transform.localScale = Vector3.one;
            _objectMasterChar.transform.localPosition = Vector3.zero;
        }

        InitGridItem();

        _objectBalloonText.SetActive( false );
    }

    void OnEnable()
    {
        // The reward count is 1-based, so this is the 0-based index of the last rewarded day; a
        // count of 3 gives 2.
        int _currentAttendanceCount = UserDataManager.UserData.NewbieAttendanceRewardCount - 1;

        List<ContinuousAttendanceBasic> _continuousAttendanceBasicList = ContinuousAttendanceData.GetBasicList();
        for( int i = 0; i < _objectGridItemList.Count; ++i )
        {
            // The attendance list must hold at least as many entries as there are grid items.
            _objectGridItemList[i].SendMessage( "SetData", _continuousAttendanceBasicList[i] );

            // While a reward is pending, its day stays incomplete so the fill animation can mark
            // it later. With index 2, days 0 and 1 are complete when a reward is pending and days
            // 0 to 2 otherwise, and day 3 gets the next-reward flag.
            bool _isComplete = FestivalManager.Instance.IsNewbieAttendanceReward ? i < _currentAttendanceCount : i <= _currentAttendanceCount;
            bool _isNextReward = i == ( _currentAttendanceCount + 1 );

            _objectGridItemList[i].SendMessage( "SetState", new NewbieAttendanceGridItemState( _isComplete, _isNextReward ) );
        }

        SetCharPosition();

        if( FestivalManager.Instance.IsNewbieAttendanceReward )
        {
            StartCoroutine( "ShowRewardViewer", _continuousAttendanceBasicList[_currentAttendanceCount] );
            // Clearing the flag right after starting the viewer makes the reward view play once
            // per reward.
            FestivalManager.Instance.IsNewbieAttendanceReward = false;
        }

        // The NPC follows the next day, capped at the last day. A count of 3 with a maximum of 7
        // gives day 4, which is list entry 3.
        int _npcIndex = UserDataManager.UserData.NewbieAttendanceRewardCount >= ContinuousAttendanceData.GetMaxAttendanceCount() ? ContinuousAttendanceData.GetMaxAttendanceCount() : UserDataManager.UserData.NewbieAttendanceRewardCount + 1;
        if( _npcIndex - 1 < 0 || _npcIndex - 1 >= _continuousAttendanceBasicList.Count )
        {
            return;
        }

        SetNpc( _continuousAttendanceBasicList[_npcIndex - 1]._npcPrefab );
    }

    void SetNpc( string _npcName )
    {
        if( _objectNpc != null )
        {
            _objectNpc.SendMessage( "SetNpc", _npcName );
        }
    }


    void OnDisable()
    {
        StopAllCoroutines();
    }

    public override void OnClose()
    {
        if ((bool)WebViewManager.instance && WebViewManager.instance.IsFirstOpen)
        {// 연속출석 패키지가 열려있는 동안 팝업 자동표시창이 열리지 않도록
            WebViewManager.instance.IsFirstOpen = false;
            WebViewManager.instance.OnProcessEventWebView();
        }

        base.OnClose();
    }

    void OnFillAction()
    {
        int _attendanceIndex = UserDataManager.UserData.NewbieAttendanceRewardCount;
        // Valid counts run from 1 to the number of items; a count of 3 fills item 2.
        if( _attendanceIndex < 1 || _attendanceIndex > _objectGridItemList.Count )
        {
            GameUtil.Log( "NewbieAttendanceRewardCount Invaild : " + _attendanceIndex );
            return;
        }

        _objectGridItemList[_attendanceIndex - 1].SendMessage( "OnFillAmountGetIcon" );
    }

    void SetCharPosition()
    {
        int _maxCount = _transformGridItem.Length;

        int _beforeIndex = FestivalManager.Instance.BeforeNewbieAttendanceCount;
        int _currentIndex = UserDataManager.UserData.NewbieAttendanceCurrentCount;

        // Both counts are 1-based slot numbers. A previous count of 0 passes this check and leads
        // to direct placement.
        if( _currentIndex < 1 || _beforeIndex > _maxCount || _currentIndex > _maxCount )
        {
            GameUtil.Log( "NewbieAttendanceWindow - SetCharPosition Invaild Count" );
            return;
        }

        // The character moves back only when the previous count is higher. The stored value is
        // then lowered to the current count, so later enables place the character directly.
        if( _beforeIndex > _currentIndex )
        {
            _objectMasterChar.transform.localPosition = _transformGridItem[_beforeIndex - 1].localPosition;
            _targetMovePos = _transformGridItem[_currentIndex - 1].localPosition;

            _objectMasterChar.SendMessage( "SetIconMoveSeconds", _charBackMoveSec );
            _objectMasterChar.SendMessage( "MovePosition", _targetMovePos );

            FestivalManager.Instance.BeforeNewbieAttendanceCount = _currentIndex;

            StartCoroutine( "CheckMoveEnd" );
        }
        else
        {
            _objectMasterChar.transform.localPosition = _transformGridItem[_currentIndex - 1].localPosition;

            SetBalloon();
        }
    }

    void CreateViewer( ViewerCardInfo _viewerInfo )
    {
        if( FindObjectManager.instance != null )
        {
            FindObjectManager.instance.SetViewer( _viewerInfo );
        }
    }

    IEnumerator ShowRewardViewer( ContinuousAttendanceBasic _attendanceBasic )
    {
        yield return new WaitForSeconds( 0.5f );

        CreateViewer( new ViewerCardInfo( _attendanceBasic._itemType, _attendanceBasic._itemCode, _attendanceBasic._itemCount, 0, 0, null, gameObject, "OnFillAction" ) );
    }

    /// <summary>
    /// Polls each frame until the character reaches the target, then sets the balloon. Unity's
    /// Vector3 equality tolerates tiny differences, but the mover must still end on the target for
    /// the loop to stop.
    /// </summary>
    IEnumerator CheckMoveEnd()
    {
        while( true )
        {
            if( _objectMasterChar.transform.localPosition == _targetMovePos )
            {
                SetBalloon();
                break;
            }

            yield return null;
        }
    }

    void SetBalloon()
    {
        _objectBalloonText.SetActive( true );

        // The balloon's parent transform is moved under the character so it follows it, offset by
        // _balloonPos.
        Transform _balloonTransform = _objectBalloonText.transform.parent;
        _balloonTransform.parent = _objectMasterChar.transform;
        _balloonTransform.localScale = Vector3.one;
        _balloonTransform.localPosition = _balloonPos;

        int _currentCount = UserDataManager.UserData.NewbieAttendanceCurrentCount;

        StringBuilder _string = new StringBuilder( 10 );
        // Local text 5001 is prefixed only after the first day, and text 5002 has its "@" replaced
        // by the current count.
        if( _currentCount > 1 )
        {
            _string.Append( LocalTextData.GetLocalText( 5001 ) ).Append( " " );
        }

        _string.Append( LocalTextData.GetLocalText( 5002 ).Replace( "@", _currentCount.ToString() ) );
        _objectBalloonText.SendMessage( "SetText", _string.ToString() );
    }

    void InitGridItem()
    {
        for( int i = 0; i < _transformGridItem.Length; ++i )
        {
            // One item is instantiated per slot transform and placed at that slot's origin, so
            // item order matches slot order.
            GameObject _objectGridItem = GameObject.Instantiate( Resources.Load( "Prefabs/Festival/NewbieAttendanceGridItem", typeof( GameObject ) ) as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
            Transform _transformGridItem = _objectGridItem.transform;
            _transformGridItem.parent = this._transformGridItem[i];
            _transformGridItem.localScale = Vector3.one;
            _transformGridItem.localPosition = Vector3.zero;
            _objectGridItemList.Add( _objectGridItem );
        }
    }
}

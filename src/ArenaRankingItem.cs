/*
 * Fills one row of the arena top-ranking list from an ArenaRankingDataBasic with rank, rank
 * change, level, rating, player name, leader character icon and frame name. The owning grid calls
 * SetEventTrigger once and then CreateTypeItem each time the row is reused. Both go through
 * SendMessage, which is why these private methods can be reached. OnInfoButton reads the stored
 * entry, so a row must have received CreateTypeItem before its button is used.
 */
using UnityEngine;

public class ArenaRankingItem : MonoBehaviour
{
    public GameObject _objectRanking;
    public GameObject _objectChange;
    public GameObject _objectName;
    public GameObject _objectLevel;
    public GameObject _objectFrameName;
    public GameObject _objectLabelSort;
    public GameObject _objectRating;
    public Vector3 _iconPos = new Vector3( -350.0f, 0.0f, 0.0f );
    public Vector3 _iconScale = new Vector3( 0.58f, 0.58f, 1.0f );
    public GameObject _myRankingbackground;
    public Color _playerFrameNotColor;
    public Color _playerFrameNameColor;
    public string _upColor;
    public string _newColor;
    public string _downColor;
    public string _equalColor;
    GameObject _objectCharIcon;
    GameObject _eventTriggerObject;
    ArenaRankingDataBasic _rankingItem;
    
    void Awake()
    {
        // The icon prefab is created once for each row and parented under it, so every pooled row
        // keeps its own icon. Position, scale and rotation are set after parenting so they are
        // relative to the row.
        _objectCharIcon = Instantiate( Resources.Load( "Prefabs/Icon/CharSimpleIcon" ) ) as GameObject;
        Transform _transformCharIcon = _objectCharIcon.transform;
        _transformCharIcon.parent = transform;
        _transformCharIcon.localPosition = _iconPos;
        _transformCharIcon.localScale = _iconScale;
        _transformCharIcon.localRotation = Quaternion.identity;
    }

    void SetEventTrigger( GameObject _senderObject )
    {
        _eventTriggerObject = _senderObject;
    }

    void CreateTypeItem( ArenaRankingDataBasic _data )
    {
        _rankingItem = _data;

        _objectRanking.SendMessage( "SetText", _rankingItem.GetUserRank().ToString() );
        _objectChange.SendMessage( "SetText", GetChangeString() );
        _objectLevel.SendMessage( "SetText", string.Format( "{0} {1}", LocalTextData.GetLocalText( 1121 ), _rankingItem.GetUserLevel() ) );
        _objectRating.SendMessage( "SetText", string.Format( "{0}{1}", _rankingItem.GetUserArenaRating(), LocalTextData.GetLocalText( 173 ) ) );

        // The row for the signed-in user shows the locally stored ID and the highlighted
        // background; other rows show the ID from the ranking entry.
        if ( _rankingItem.GetOwnerIndex() == UserDataManager.UserData.GetUserIndex() )
        {
            _objectName.SendMessage( "SetText", UserDataManager.UserData.GetID() );
            _myRankingbackground.SendMessage( "ChangeSpriteByName", "bg_boxlist2" );
        }
        else
        {
            _objectName.SendMessage( "SetText", _rankingItem.GetUserID() );
            _myRankingbackground.SendMessage( "ChangeSpriteByName", "bg_boxlist" );
        }

        // Sort is sent only after every label, including the frame name written by
        // SetLeaderItemInfo, has its text.
        SetLeaderItemInfo();
        _objectLabelSort.SendMessage( "Sort" );
    }

    string GetChangeString()
    {
        // Equality is tested first, so an entry whose ranks are both 0 shows the unchanged text,
        // not the new text. Otherwise a previous rank of 0 marks a newcomer. In the remaining
        // cases '@' is replaced by the distance moved: previous 5 and now 2 gives up by 3, and
        // previous 2 and now 5 gives down by 3. Each result is wrapped in its colour prefix and
        // closed with [-].
        if ( _rankingItem.GetUserRank() == _rankingItem.GetUserPrevRank() )
        {
            return string.Format( "{0}{1}[-]", _equalColor, LocalTextData.GetLocalText( 2555 ) );
        }
        else if ( _rankingItem.GetUserPrevRank() == 0 )
        {
            // new
            return string.Format( "{0}{1}[-]", _newColor, LocalTextData.GetLocalText( 2556 ) );
        }
        else
        {
            int _prev = _rankingItem.GetUserPrevRank();
            int _now = _rankingItem.GetUserRank();
            if ( _prev > _now )
            {
                // increase
                return string.Format( "{0}{1}[-]", _upColor, LocalTextData.GetLocalText( 2553 ).Replace( "@", ( _prev - _now ).ToString() ) );
            }
            else if ( _prev < _now )
            {
                // decrease
                return string.Format( "{0}{1}[-]", _downColor, LocalTextData.GetLocalText( 2554 ).Replace( "@", ( _now - _prev ).ToString() ) );
            }
        }

        return string.Empty;
    }

    void SetLeaderItemInfo()
    {
        SimpleBattleData _leaderCharData = _rankingItem.GetPlayerInfoBasic().GetLeaderCharData();
        CharBasic _charBasic = _leaderCharData.GetCharBasic();

        // The frame name is set before the null check, so it still updates when the leader has no
        // character data and the icon is hidden.
        SetFrameName( _leaderCharData._magicValue1 );

        if ( _charBasic == null )
        {
            _objectCharIcon.SetActive( false );
            return;
        }

        _objectCharIcon.SetActive( true );
        _objectCharIcon.SendMessage( "SetCharPath", _charBasic.GetCharDesignBasic( _leaderCharData._costumeCode )._uiIconImageName );
        _objectCharIcon.SendMessage( "SetStar", _charBasic );
        _objectCharIcon.SendMessage( "SetCharType", _charBasic._type );
        _objectCharIcon.SendMessage( "SetFrame", _leaderCharData._magicValue1 );
        _objectCharIcon.SendMessage( "DisableLevel" );
    }

    void SetFrameName( int _frameCode )
    {
        // Frame code 0 means no frame, so a fixed local text and the 'not' colour are shown
        // without a resources lookup.
        if ( _frameCode != 0 )
        {
            ResourcesBasic _frameBasic = ResourcesData.GetResourcesBasicByCode( _frameCode );
            _objectFrameName.SendMessage( "SetText", _frameBasic._nameNoneBB );
            _objectFrameName.SendMessage( "SetTextColor", _playerFrameNameColor );
        }
        else
        {
            _objectFrameName.SendMessage( "SetText", LocalTextData.GetLocalText( 1760 ) );
            _objectFrameName.SendMessage( "SetTextColor", _playerFrameNotColor );
        }
    }

    public void OnInfoButton()
    {
        // For the user's own row, the player info is switched to the owner's data before the card
        // is requested from the grid.
        if ( _rankingItem.GetOwnerIndex() == UserDataManager.UserData.GetUserIndex() )
        {
            _rankingItem.GetPlayerInfoBasic().SetOwnerBasic();
        }

        _eventTriggerObject.SendMessage( "ShowPlayerInfoCard", _rankingItem.GetOwnerIndex() );
    }
}

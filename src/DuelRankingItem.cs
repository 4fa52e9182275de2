/*
 * Fills one row of a duel or new-star duel top-ranking list with rank, level, rating, player name,
 * leader icon, frame name and tier icon. Depending on the mode, the grid calls CreateTypeItemDuel
 * or CreateTypeItemNewStarDuel through SendMessage, and each stores its entry in its own field.
 * SetTierIcon and OnInfoButton then read whichever field matches BattlePlayManager's current mode.
 * The mode must therefore match the create method that filled the row.
 */
using UnityEngine;

public class DuelRankingItem : MonoBehaviour 
{
    public UILabel _labelRanking;
    public UILabel _labelName;
    public UILabel _labelLevel;
    public UILabel _labelRating;
    public UILabel _labelFrameName;
	public GameObject _LabelSort;
    public Vector3 _iconPos = new Vector3( -415.0f, 0.0f, 0.0f );
    public Vector3 _iconScale = new Vector3( 0.58f, 0.58f, 1.0f );
    public GameObject _myRankingbackground;
    public GameObject _objectTierIcon;

    GameObject _eventTriggerObject;
    DuelRankingDataBasic _duelRankingItem;
    /// <summary>
    /// Each fill sets only one of these two entries; the other keeps whatever an earlier fill
    /// stored.
    /// </summary>
    NewStarDuelRankingDataBasic _newStarDuelRankingItem;

    public Color _playerFrameNotColor;
    public Color _playerFrameNameColor;

    GameObject _objectCharIcon;

    void Awake()
    {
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

    void CreateTypeItemDuel( DuelRankingDataBasic _data )
    {
        _duelRankingItem = _data;

        // Text is written directly on the UILabel components, while the background, icon and tier
        // sprites are changed through SendMessage.
        _labelRanking.text = _duelRankingItem.GetUserRank().ToString();
        _labelLevel.text = string.Format( "{0} {1}", LocalTextData.GetLocalText( 1121 ), _duelRankingItem.GetUserLevel() );
        _labelRating.text = string.Format( "{0}{1}", _duelRankingItem.GetUserDuelRating(), LocalTextData.GetLocalText( 173 ) );

        // The signed-in user's row uses the locally stored ID and the highlighted background
        // sprite.
        if ( _duelRankingItem.GetOwnerIndex() == UserDataManager.UserData.GetUserIndex() )
        {
            _myRankingbackground.SendMessage( "ChangeSpriteByName", "bg_boxlist2" );
            _labelName.text = UserDataManager.UserData.GetID();
        }
        else
        {
            _myRankingbackground.SendMessage( "ChangeSpriteByName", "bg_boxlist" );
            _labelName.text = _duelRankingItem.GetUserID();
        }

        SetLeaderItemInfo( _duelRankingItem.GetPlayerInfoBasic().GetLeaderCharData() );
        SetTierIcon();
    }

    void CreateTypeItemNewStarDuel( NewStarDuelRankingDataBasic _data )
    {
        _newStarDuelRankingItem = _data;

        _labelRanking.text = _newStarDuelRankingItem.GetUserRank().ToString();
        _labelLevel.text = string.Format( "{0} {1}", LocalTextData.GetLocalText( 1121 ), _newStarDuelRankingItem.GetUserLevel() );
        _labelRating.text = string.Format( "{0}{1}", _newStarDuelRankingItem.GetUserNewStarDuelRating(), LocalTextData.GetLocalText( 173 ) );

        // This is the same own-row check as in CreateTypeItemDuel, applied to the new-star entry.
        if ( _newStarDuelRankingItem.GetOwnerIndex() == UserDataManager.UserData.GetUserIndex() )
        {
            _myRankingbackground.SendMessage( "ChangeSpriteByName", "bg_boxlist2" );
            _labelName.text = UserDataManager.UserData.GetID();
        }
        else
        {
            _myRankingbackground.SendMessage( "ChangeSpriteByName", "bg_boxlist" );
            _labelName.text = _newStarDuelRankingItem.GetUserID();
        }

        SetLeaderItemInfo( _newStarDuelRankingItem.GetPlayerInfoBasic().GetLeaderCharData() );
        SetTierIcon();
    }

    void SetLeaderItemInfo( SimpleBattleData _leaderCharData )
    {
        CharBasic _charBasic = _leaderCharData.GetCharBasic();
        // With no character data the icon is hidden and the method returns early. The frame name
        // and Sort are then skipped and keep what this pooled row showed before.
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

        // Sort is sent after the frame name label has its text.
        SetFrameName( _leaderCharData._magicValue1 );
		_LabelSort.SendMessage ("Sort");

    }

    void SetTierIcon()
    {
        // The path starts empty, and if neither duel mode is active no lookup happens and the icon
        // is enabled with this empty path.
        string _tierIconPath = string.Empty;
        if ( BattlePlayManager.IsDuelBattleMainMode() )
        {
            // The tier is looked up from both rank and rating; a null result means no tier and
            // hides the icon.
            DuelBattleTierBasic _tierBasic = DuelModeData.GetTierBasic( _duelRankingItem.GetUserRank(), _duelRankingItem.GetUserDuelRating() );
            if ( _tierBasic == null )
            {
                _objectTierIcon.SetActive( false );
                return;
            }
            _tierIconPath = _tierBasic._tierIconPath;
        }
        else if ( BattlePlayManager.IsNewStarDuelMainMode() )
        {
            NewStarDuelTierBasic _tierBasic = NewStarDuelData.GetTierBasic( _newStarDuelRankingItem.GetUserRank(), _newStarDuelRankingItem.GetUserNewStarDuelRating() );
            if ( _tierBasic == null )
            {
                _objectTierIcon.SetActive( false );
                return;
            }
            _tierIconPath = _tierBasic._tierIconPath;
        }

        _objectTierIcon.SetActive( true );
        _objectTierIcon.SendMessage( "ChangeSpriteByPath", _tierIconPath );
    }

    public void OnInfoButton()
    {
        // This stays 0 when neither duel mode is active, and that 0 is the value the card request
        // carries.
        uint _ownerIndex = 0;

        if ( BattlePlayManager.IsDuelBattleMainMode() )
        {
            _ownerIndex = _duelRankingItem.GetOwnerIndex();
            // For the user's own row, the player info is switched to the owner's data before the
            // card is requested.
            if ( _ownerIndex == UserDataManager.UserData.GetUserIndex() )
            {
                _duelRankingItem.GetPlayerInfoBasic().SetOwnerBasic();
            }
        }
        else if ( BattlePlayManager.IsNewStarDuelMainMode() )
        {
            _ownerIndex = _newStarDuelRankingItem.GetOwnerIndex();
            if ( _ownerIndex == UserDataManager.UserData.GetUserIndex() )
            {
                _newStarDuelRankingItem.GetPlayerInfoBasic().SetOwnerBasic();
            }
        }

        _eventTriggerObject.SendMessage( "ShowPlayerInfoCard", _ownerIndex );
    }

    void SetFrameName( int framecode )
    {
        // The label is activated on every call, whichever branch follows.
        _labelFrameName.gameObject.SetActive( true );
        // Frame code 0 means no frame, so a fixed local text and the 'not' colour are used without
        // a resources lookup.
        if ( framecode != 0 )
        {
            ResourcesBasic _frameBasic = ResourcesData.GetResourcesBasicByCode( framecode );
            _labelFrameName.text = _frameBasic._nameNoneBB;
            _labelFrameName.color = _playerFrameNameColor;
        }
        else
        {
            _labelFrameName.text = LocalTextData.GetLocalText( 1760 );
            _labelFrameName.color = _playerFrameNotColor;
        }
    }
}

/*
 * Displays one reward row: its level condition and, when selected, a highlighted look with an
 * issue marker that allows claiming. SetRewardState decides the look, and refuses selection when
 * today's reward has already been received. Clicking a selected row sends a today-reward request.
 * On completion the row returns to its default look and the event trigger is told through
 * "TodayRewardReciveCheck".
 */
using UnityEngine;

public class GuildRewardItem : MonoBehaviour {
    public  GameObject      _objectRewardIcon;
    public  GameObject      _objectLabelCondition;
    public  GameObject      _ojbectLabelReward;
    public  GameObject      _objectIssue;

    public  UISprite        _spriteItemBack;
    public  UISprite        _spriteButtonBack;
    public  UILabel         _labelButton;

    /// <summary>
    /// The default and select sets pair a background sprite, a button sprite and label gradient
    /// colors, swapped together in SetRewardState.
    /// </summary>
    private Color           _defaultTop = new Color32( 221, 196, 141, 255 );
    private Color           _defaultBottom = new Color32( 141, 109, 59, 255 );
    private string          _defaultbar = "bg_boxlist";
    private string          _defaultButton = "bt_normal";

    private Color           _selectTop = new Color32( 254, 252, 230, 255 );
    private Color           _selectBottom = new Color32( 247, 223, 154, 255 );
    private string          _selectbar = "bg_window50_2";
    private string          _selectButton = "bt_point";

    private bool            _isSelect = false;

    private GuildInfoBasic  _dataBasic;

    private GameObject      _eventTrigger;

    private void SetEventTrigger( GameObject _object )
    {
        _eventTrigger = _object;
    }

    private void SetRewardItem( GuildInfoBasic _data )
    {
        _dataBasic = _data;
        _objectLabelCondition.SendMessage( "SetText", _dataBasic._guildLevel.ToString() );
    }

    private void SetRewardState( bool _state )
    {
        _isSelect = _state;

        GuildMemberBasic _guildMyBasic = GuildManager.GetGuildMyInfo();
        // If the member's reward day is today, the row is forced unselected whatever the argument
        // was.
        if( _guildMyBasic.GetRewardDay() == GlobalDateManager.GetTodayDate() )
        {
            GameUtil.Log( "Compensation already received!!" );
            _isSelect = false;
        }

        if( _isSelect == true )
        {
            _spriteItemBack.spriteName      = _selectbar;
            _spriteButtonBack.spriteName    = _selectButton;
            _labelButton.gradientTop        = _selectTop;
            _labelButton.gradientBottom     = _selectBottom;

            _objectIssue.SetActive( true );
        }
        else
        {
            _spriteItemBack.spriteName      = _defaultbar;
            _spriteButtonBack.spriteName    = _defaultButton;
            _labelButton.gradientTop        = _defaultTop;
            _labelButton.gradientBottom     = _defaultBottom;

            _objectIssue.SetActive( false );
        }
    }

    public void OnClickGetReward()
    {
        // The marker is hidden on every click, even on an unselected row.
        _objectIssue.SetActive( false );

        if( _isSelect == false )
        {
            GameUtil.Log( "false : OnClickGetReward" );
            return;
        }

        // _isSelect stays true until this request completes.
        WebServerModule.instance.Request( new GuildTodayReward( new WebRequestBasic.RequestCompleteDelegate( CompleteRewardRecive ) ) );
    }

    private void CompleteRewardRecive()
    {
        SetRewardState( false );
        // _eventTrigger is the object passed through SetEventTrigger, which the reward grid sets
        // to its _objectMyGuild.
        _eventTrigger.SendMessage( "TodayRewardReciveCheck" );
    }
}

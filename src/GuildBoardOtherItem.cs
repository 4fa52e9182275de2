/*
 * Renders another member's post, with an author icon, name, level, rank badge, delete button and a
 * text bubble sized to the printed text. The character icon is created lazily per row and reused;
 * its clicks come back to OnSelectTrigger, which relays them to _objectPrent. For waiting members,
 * or when the cached player name is empty, author details come from the post itself. Otherwise
 * they come from the player info card looked up by user index.
 */
using UnityEngine;

public class GuildBoardOtherItem : MonoBehaviour {

    public GameObject _objectPrent = null;
    public GameObject _objectRemoveButton = null;
    public GameObject _objectDummyIcon = null;    // 캐릭터 아이콘	
    public GameObject _objectMemberType = null;
    public GameObject _objectButton = null;
    public Vector3 _charIconScale = Vector3.zero;
    public Vector3 _charIconPos = Vector3.zero;

    public UILabel _labelUserName = null;
    public UILabel _labelUserLevel = null;
    public GameObject _objectSort = null;     // 정렬 스크립트
    public GameObject _objectTitle = null;     // 정렬 스크립트
    public UILabel _label = null;
    public UILabel _labelWriteSec = null;
    public UISprite _spriteBackground = null;
    public Vector2 _spriteDistanceSize = Vector2.zero;
    private GameObject _objectCharIcon = null;    // 캐릭터 아이콘	

    /// <summary>
    /// Instantiates only while no icon is held, so SetBoardItem can call it on every recycle and
    /// reuse the same hidden icon.
    /// </summary>
    private void CreateIcon()
	{
		if (_objectCharIcon == null)
		{
			Transform _thisTransform = transform;
            _objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
            Transform _iconTransform = _objectCharIcon.transform;
            _iconTransform.parent = _thisTransform;
            _iconTransform.localScale = _charIconScale;
            _iconTransform.localPosition = _charIconPos;
            _objectCharIcon.SetActive(false);
        }
    }

	private void SetWriteSec(string _t)
	{
		_labelWriteSec.text = _t;
		_labelWriteSec.AssumeNaturalSize();
	}

    private void SetBoardItem(GuildPostsBasic _basic)
    {
        CreateIcon();

        GamePlayerInfoCardBasic _playerInfoCard = null;
        SimpleBattleData _leaderData = default;
        CharBasic _charBasic = null;


        // 대기자 일경우 데이터 또따로 처리하기
        if (_basic.GetGuildMemberPosition() == GuildMemberPosition.GMP_WAITING)
        {
            _objectDummyIcon.SetActive(true);     // 더미 아이콘 켜기
            _objectCharIcon.SetActive(false);     // 캐릭터 아이콘 끄기
            _labelUserName.text = string.Format("[{0}]", _basic.GetUserId());
            _labelUserLevel.text = string.Format("{0}{1}", LocalTextData.GetLocalText(1121), _basic.GetUserLevel());
        }
        else
        {
            // Non-waiting members are looked up by user index, and the leader's CharBasic decides
            // between the dummy icon and the real one.
            _playerInfoCard = GamePlayerInfoManager.GetPlayerInfoCardByIndex(_basic.GetUserIndex());
            _leaderData = _playerInfoCard.GetLeaderCharData();
            _charBasic = _leaderData.GetCharBasic();

            if(_charBasic == null)
            {
                _objectDummyIcon.SetActive(true);     // 더미 아이콘 켜기
                _objectCharIcon.SetActive(false);     // 캐릭터 아이콘 끄기
            }
            else
            {
                _objectDummyIcon.SetActive(false);     // 더미 아이콘 끄기
                _objectCharIcon.SetActive(true);     // 캐릭터 아이콘 켜기

                _objectCharIcon.SendMessage("SetCharPath", _charBasic.GetCharDesignBasic(_leaderData._costumeCode)._uiIconImageName);
                _objectCharIcon.SendMessage("SetStar", _charBasic);
                _objectCharIcon.SendMessage("SetCharType", _charBasic._type);
                _objectCharIcon.SendMessage("SetFrame", _leaderData._magicValue1);
                _objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_leaderData._level, _charBasic._growthInfo._maxLevel));
                _objectCharIcon.SendMessage("SetDisable", false);
                // Makes icon clicks arrive at this object's OnSelectTrigger.
                _objectCharIcon.SendMessage("SetEventTrigger", gameObject);
                _objectCharIcon.SendMessage("SetUniqueIndex", _basic.GetUserIndex());           // 리턴 유저 인덱스
            }

            // 유저이름, 레벨
            if (string.IsNullOrEmpty(_playerInfoCard.GetPlayerName()))
            {
                // An empty cached name falls back to the id and level carried in the post.
                _labelUserName.text = string.Format("[{0}]", _basic.GetUserId());
                _labelUserLevel.text = string.Format("{0}{1}", LocalTextData.GetLocalText(1121), _basic.GetUserLevel());
            }
            else
            {
                _labelUserName.text = string.Format("[{0}]", _playerInfoCard.GetPlayerName());
                _labelUserLevel.text = string.Format("{0}{1}", LocalTextData.GetLocalText(1121), _playerInfoCard.GetPlayerLevel());
            }
        }
        _labelUserName.Update();
        _labelUserLevel.Update();

        // 길드 맴버 타입
        if (_basic.GetGuildMemberPosition() == GuildMemberPosition.GMP_MASTER || _basic.GetGuildMemberPosition() == GuildMemberPosition.GMP_SUB_MASTER)
		{
            // The badge shows only for master and sub master; every other rank hides it.
            _objectMemberType.SetActive(true);
            _objectMemberType.SendMessage("SetText", GetGuilMemberTypeText(_basic.GetGuildMemberPosition()));
        }
        else
        {
            _objectMemberType.SetActive(false);
        }

        CheckDeleteButton();

        _label.text = _basic.GetDocument();
        _label.Update();
        // Same sizing as the own-post bubble: the printed size is multiplied by the label scale,
        // padding is added, and one line height (fontSize + spacingY) is taken off the height.
        float _height = _label.printedSize.y * _label.transform.localScale.y;
        float _width = _label.printedSize.x * _label.transform.localScale.x;

        _spriteBackground.height = Mathf.RoundToInt(_height + _spriteDistanceSize.y - (_label.fontSize + _label.spacingY));
        _spriteBackground.width = Mathf.RoundToInt(_width + _spriteDistanceSize.x);
        // Both the body and the title row are re-laid out after the sizes change.
        _objectSort.SendMessage("Sort");
        _objectTitle.SendMessage("Sort");
    }

    /// <summary>
    /// Visibility depends on the viewer's saved guild rank, not on the post's author: masters and
    /// sub masters see the button on every post rendered here.
    /// </summary>
    private void CheckDeleteButton()
	{
		if (GuildManager.GetGuildMyInfoPlayerPrefs().GetMemberType() == GuildMemberPosition.GMP_MASTER
			|| GuildManager.GetGuildMyInfoPlayerPrefs().GetMemberType() == GuildMemberPosition.GMP_SUB_MASTER)
		{
            _objectButton.SetActive(true);
        }
		else
		{
            _objectButton.SetActive(false);
        }
	}

    private void OnSelectTrigger(uint _index)
    {
        _objectPrent.SendMessage("OnSelectTrigger", _index);
    }

    // GuildMemberPosition 반환
    private string GetGuilMemberTypeText(GuildMemberPosition _position)
    {
        // Ranks other than the two managers return an empty string.
        switch (_position)
        {
            case GuildMemberPosition.GMP_MASTER:
                return LocalTextData.GetLocalText(3005);
            case GuildMemberPosition.GMP_SUB_MASTER:
                return LocalTextData.GetLocalText(3006);
            default:
                return string.Empty;
        }
    }
}

using System.Collections;
using UnityEngine;

/// <summary>
/// 네비게이션 바에 표시되는 유저 레벨, 이름, 길드 정보를 갱신한다.
/// </summary>
public class MyInfoUserData : MonoBehaviour
{
    //유저 데이터
    public UILabel _labelUserLevel = null;
    public UISprite _spriteUserExpersent = null;
    public UILabel _labelUserID = null;

    //유저 데이터 위치 변경용 정보.
    public float _labelPosX1 = 5;
    public float _labelPosX2 = 35;
    private Transform _transUserName = null;

    //길드 데이터
    public UILabel _labelGuild = null;
    private Transform _transGuildName = null;
    public GameObject _objectGuildIcon = null;

    //프로필사진용 데이터
    public GameObject _objectProfileImg = null;

    //실제 데이터가 갱신되어야한느지 여부를 확인하는 비교 변수들.
    private short _level = 0;
    private uint _levelExpert = 0;
    public string _userId = string.Empty;

	//코루틴 진행 시간
	private float _coroutineSec = 1f;

    /// <summary>
    /// The label transforms are cached here, so _labelUserID and _labelGuild must be assigned
    /// before Awake runs.
    /// </summary>
    void Awake()
    {
        _transUserName = _labelUserID.transform;
        _transGuildName = _labelGuild.transform;
    }

    void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine("UserDataInfoCompare");
        StartCoroutine("ExpertCompare");
        StartCoroutine("ProfileImgCompare");
        CheckGuildCompare();
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// ID / 레벨 정보 갱신.
    /// </summary>
    /// <returns></returns>
    IEnumerator UserDataInfoCompare()
    {
        while (true)
        {
            // Level and name stay blank until the tutorial has ended.
            if (UserDataManager.UserData.GetNewbieState() == ConstValue.TUTORIAL_STATE_END)
            {
                if (_level != UserDataManager.UserData.GetLevel())
                {
                    _level = UserDataManager.UserData.GetLevel();
                    _labelUserLevel.text = "" + _level;
                }

                if (_userId != UserDataManager.UserData.GetID())
                {
                    _userId = UserDataManager.UserData.GetID();
                    _labelUserID.text = _userId;
                }
            }
            yield return new WaitForSeconds(_coroutineSec);
        }
    }

    /// <summary>
    /// 경험치 정보 갱신.
    /// </summary>
    /// <returns></returns>
    IEnumerator ExpertCompare()
    {
        while (true)
        {
            // At max level the bar is filled and the coroutine ends for good; it starts again only
            // on re-enable.
            if (UserDataManager.UserData.GetLevel() == UserLevelupInfoData.GetUserMaxLevel())
            {
                _spriteUserExpersent.fillAmount = 1f;
                yield break;
            }

            // Redraws only when experience changes, so a level-up that leaves the experience
            // number the same does not rescale the bar.
            if (_levelExpert != UserDataManager.UserData.GetExp())
            {
                _levelExpert = UserDataManager.UserData.GetExp();
                uint _maxExp = UserLevelupInfoData.GetLevelMaxExp(UserDataManager.UserData.GetLevel());
                float _expRate = _levelExpert / (float)_maxExp;
                _spriteUserExpersent.fillAmount = _expRate;
            }
            yield return new WaitForSeconds(_coroutineSec);
        }
    }

    /// <summary>
    /// 프로필사진
    /// </summary>
    /// <returns></returns>
    IEnumerator ProfileImgCompare()
    {
        // The profile picture is always hidden, and the name sits at the no-image position.
        _objectProfileImg.SetActive(false);
        _transUserName.localPosition = new Vector3(_labelPosX1, _transUserName.localPosition.y, 0);

        yield return null;
    }

    void CheckGuildCompare()
    {
        StopCoroutine("GuildNameCompare");
        StartCoroutine("GuildNameCompare");
    }

    //길드 가입 정보를 가지고 왔다는 전재.(GuildManager.GetMyGuildHomeInfo() 로 홈 정보를 받으면 그 때 다시 갱신 시켜줌 따로 갱신하지 않음)
    IEnumerator GuildNameCompare()
    {
        // Starts in the no-guild state; _guildIndex = 0 lets the first poll load any guild whose
        // index is not 0.
        string _noneGuild = LocalTextData.GetLocalText(ConstString.ID_1651);
        Vector3 _nonIconLabelPos = new Vector3(_labelPosX1, _transGuildName.localPosition.y, 0);

        _objectGuildIcon.SetActive(false);
        _labelGuild.text = _noneGuild;
        _transGuildName.localPosition = _nonIconLabelPos;

        uint _guildIndex = 0;

        while (true)
        {
            //길드 인덱스가 바뀌었다.
            //길드에 새로 가입했거나
            //다른 길드에 가입했거나
            //다른 길드에 가입해서 길드 정보가 바뀌었거나
            //길드 탈퇴 혹은 추방을 당해서 길드에 가입하지 못하게 되었다는 의미다.
            if (_guildIndex != GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex())
            {
                GuildHomeBasic _homeInfo = GuildManager.GetMyGuildHomeInfo();

                //길드원인 경우
                if (_homeInfo != null)
                {
                    // The index is recorded only when home info exists, so a guild with no home
                    // info loaded is retried each second.
                    _guildIndex = GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex();
                    GuildMarkBasic _markBasic = GuildInfoData.GetGuildMarkBasicByIndex(_homeInfo.GetMark());
                    if (_markBasic != null)
                    {
                        _objectGuildIcon.SetActive(true);
                        _objectGuildIcon.SendMessage("SetGuildMarkBasic", _markBasic);
                    }

                    _labelGuild.text = _homeInfo.GetName();
                    _transGuildName.localPosition = new Vector3(_labelPosX2, _transGuildName.localPosition.y, 0);

                    //길드 레벨체크는 여러번 할 수도 있기 때문에 다른 코루틴으로 구분.
                    StopCoroutine("GuildLevelCompare");
                    // Level checks run in their own coroutine because the guild level can change
                    // many times without the guild itself changing.
                    StartCoroutine("GuildLevelCompare", _homeInfo);
                }
                //길드원이 아닌경우
                else
                {
                    _guildIndex = 0;
                    _objectGuildIcon.SetActive(false);
                    _labelGuild.text = _noneGuild;
                    _transGuildName.localPosition = _nonIconLabelPos;

                    StopCoroutine("GuildLevelCompare");
                }
            }

            yield return new WaitForSeconds(_coroutineSec);
        }
    }

    /// <summary>
    /// 길드 이름 옆에 레벨 라인 표시.
    /// </summary>
    /// <param name="_homeInfo"></param>
    /// <returns></returns>
    IEnumerator GuildLevelCompare(GuildHomeBasic _homeInfo)
    {
        int _guildLevel = 0;

        while (true)
        {
            if (_guildLevel != _homeInfo.GetLevel())
            {
                _guildLevel = _homeInfo.GetLevel();
                GuildInfoBasic _infoBasic = GuildInfoData.GetGuildInfoBasicByLevel(_homeInfo.GetLevel());
                // The mark line is set only while the icon is shown, so a guild with no mark data
                // never gets a line.
                if (_infoBasic != null && _objectGuildIcon.activeInHierarchy)
                        _objectGuildIcon.SendMessage("SetMarkLine", _infoBasic._markLineName);
            }
            
            yield return new WaitForSeconds(_coroutineSec);
        }
    }
}

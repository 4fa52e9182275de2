using System.Collections.Generic;
using System.Text;
using UnityEngine;

#region Devil Castle System Collection Data
/// <summary>
/// 한 사용자의 클리어 정보
/// </summary>
public struct DevilCastleClearData
{
    public int _clearScore;
    public int _specialTerms1;
    public int _specialTerms2;
    public int _specialTerms3;

    public DevilCastleClearData(int _score, int _terms1, int _terms2, int _terms3)
    {
        _clearScore = _score;
        _specialTerms1 = _terms1;
        _specialTerms2 = _terms2;
        _specialTerms3 = _terms3;
    }
}

/// <summary>
/// 스테이지 맵, 악마성 기본 상황 등 에 대한 정보
/// 악마성 인벤도 기본값 가지고 있는 갯수, 최종 스코어, 특별 조건 달성 여부
/// </summary>
public class DevilCastleInvenBasic
{
    public int _castleClearScore;           // 스테이지 맵 최종 스코어
    public int _getScoreRewardCount;        // 악마성 최종 스코어 보상을 몇 번 받았는지
    public bool _clearSpecialTerms1;         // 특별 조건 클리어 여부 1
    public bool _clearSpecialTerms2;         // 특별 조건 클리어 여부 2
    public bool _clearSpecialTerms3;         // 특별 조건 클리어 여부 3

    /// <summary>
    /// Any nonzero term value counts as cleared.
    /// </summary>
    public DevilCastleInvenBasic(int _castleClearScore, int _getScoreRewardCount, int _specialTerms1, int _specialTerms2, int _specialTerms3)
    {
        this._castleClearScore = _castleClearScore;
        this._getScoreRewardCount = _getScoreRewardCount;
        _clearSpecialTerms1 = (_specialTerms1 == 0)? false : true;
        _clearSpecialTerms2 = (_specialTerms2 == 0)? false : true;
        _clearSpecialTerms3 = (_specialTerms3 == 0)? false : true;
    }

    public void UpdateClearData(int _castleClearScore, int _specialTerms1, int _specialTerms2, int _specialTerms3)
    {
        // Only a higher score replaces the stored one, so the best score is kept.
        if(_castleClearScore > this._castleClearScore) // 스코어는 높을경우에 저장
        {
            this._castleClearScore = _castleClearScore;
        }
        
        _clearSpecialTerms1 = (_specialTerms1 == 0)? _clearSpecialTerms1 : true; // 조건을 한번 달성했다면 이후로는 달성한 기록 유지
        _clearSpecialTerms2 = (_specialTerms2 == 0)? _clearSpecialTerms2 : true; // 조건을 한번 달성했다면 이후로는 달성한 기록 유지
        _clearSpecialTerms3 = (_specialTerms3 == 0)? _clearSpecialTerms3 : true; // 조건을 한번 달성했다면 이후로는 달성한 기록 유지
    }

    // 보상을 받으면 바로바로 리스폰되도록 따로 서버에서 갱신
    public void UpdateScoreRewardCount(int _getScoreRewardCount)
    {
        this._getScoreRewardCount = _getScoreRewardCount;
    }

    /// <summary>
    /// True only when all three special terms are cleared.
    /// </summary>
    public bool IsAllClear()
    {
        return (_clearSpecialTerms1 == true && _clearSpecialTerms2 == true && _clearSpecialTerms3 == true);
    }
    
    /// <summary>
    /// Gives 0 to 3.
    /// </summary>
    public int GetClearSpecialTermsCount()
    {
        int count = 0;
        
        count += (_clearSpecialTerms1 == false)? 0 : 1;
        count += (_clearSpecialTerms2 == false)? 0 : 1;
        count += (_clearSpecialTerms3 == false)? 0 : 1;
        
        return count;
    }
}

/// <summary>
/// 클리어 스코어가 가장 높은 유저 정보 ( top ranker )
/// </summary>
public class DevilCastleTopUserBasic
{
    public uint _ownerIndex;       // 오너 인덱스
    public int _clearScore;        // 클리어 스코어
    public string _deckInfo;       // 레벨, 코스튬 정보

    private List<SimpleBattleData> _battleDeck;       // 덱 정보

    public DevilCastleTopUserBasic(uint _ownerIndex, int _clearScore, string _deckInfo)
    {
        this._ownerIndex = _ownerIndex;
        this._clearScore = _clearScore;
        
        ParseDeck(_deckInfo);
    }

    private void ParseDeck(string _deckInfo)
    {
        this._deckInfo = _deckInfo;
        
        // Deck entries are separated by '*'; _deckInfo keeps the raw string for saving.
        string[] deckEntries = _deckInfo.Split('*');
        
        _battleDeck = null;
        _battleDeck = GameUtil.ConvertSimpleListByString(deckEntries);
    }

    public List<SimpleBattleData> GetDeckList()
    {
        return _battleDeck;
    }

    public void SetDeckList(string _deckInfo)
    {
        ParseDeck(_deckInfo);
    }
}
#endregion

#region Scene Controller
/// <summary>
/// 스테이지 설정, 전투 설정, 최종 보상 처리
/// </summary>
public class DevilCastleModeBattleStarter : MonoBehaviour
{
    /// <summary>
    /// BattlePlayManager.StartBattle()를 마친 뒤에 IsBattleModeBasic()로 스테이지 키를 확인하고, 
    /// DevilCastleStageBasic를 생성하여 BattlePlayManager.SetDevilCastleModeBasic InCampaign한 상황에서 BattleModeBasic.SetDevilCastleModeBasic를 하고 모든 초기화를 처리하는 부분까지 진행
    /// </summary>
    /// <param name="_devilCastleModeBasic">Devil castle mode basic.</param>
    private void SetBattleReady(DevilCastleModeBasic _devilCastleModeBasic)
    {
        if(_devilCastleModeBasic == null)
        {
            return;
        }

        // The map and mode must be set before StartBattle, which reads them.
        BattlePlayManager.SetBackgroundMapIndex(_devilCastleModeBasic._battleMapIndex);
        
        BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_DEVIL_CASTLE, true);
        BattlePlayManager.SetPlayDataByDevilCastleMode(_devilCastleModeBasic);
        
        BattlePlayManager.StartBattle();
        
        // The battle scene loads only after the fade-in completes.
        BlackScene.instance.SetFadeIn(LoadBattleViewScene);
    }
    
    private void LoadBattleViewScene()
    {
        LoadingManager.LoadLevelAsync(LevelType.LT_BATTLE_VIEW, BackgroundMapData.GetUiMapPath(BattlePlayManager.GetBackgroundMapIndex()));
    }
}
#endregion

#region UI Controller
/// <summary>
/// 악마성 전투 컨트롤러
/// </summary>
public class DevilCastleModeButtonLink : MonoBehaviour
{
    public GameObject _objectDevilCastleWindow;
    public GameObject _objectMenuParent;
    public GameObject _objectCautionButton; // 악마성 조금 더 진행해 보세요!
    public GameObject _objectCautionText;   // 악마성 조금 더 진행해 보세요! 내용
    
    /// <summary>
    /// 악마성 버튼에 달린 활성화 될 때 효과
    /// 악마성 조금 더 진행해 보세요!
    /// </summary>
    private void OnEnable()
    {
        // The notice is hidden first so it shows only while the check below passes.
        _objectCautionButton.SetActive(false);
        
        // 게이트가 여러 개 일 때는 스테이지 게이트에 따라 처리 달라질 것
        int stage = DevilCastleData.GetLimitCampaignStage();
        
        // 캠페인 진행 스테이지가 제한 스테이지 이하일 경우 - 안내 표시
        if(UserCampaignManager.GetStageNumber(0, 0) <= stage)
        {
            _objectCautionButton.SetActive(true);
            
            // 시즌이 바껴도 해당 부분 동작하도록
            var battleBasic = CampaignModeData.Data(0).GetCampaignBattleBasicByNumber(stage, false);
            int chapter = battleBasic._chapterIndex;
            int stageNum = CampaignModeData.Data(0).GetChapterStageNumberByNumber(stage);
            
            StringBuilder cautionText = new StringBuilder();
            cautionText.Append(LocalTextData.GetLocalText(1467));
            // "$" takes the season name and "@" the chapter and stage, e.g. "3-5".
            cautionText = cautionText.Replace("$", CampaignModeData.Data(0).GetSeasonLocalText());
            cautionText = cautionText.Replace("@", string.Format("{0}-{1}", chapter , stageNum));
            _objectCautionText.SendMessage("SetText", cautionText.ToString());
        }
    }
    
    #region events
    /// <summary>
    /// 악마성 입장
    /// </summary>
    public void OnClickEnterCastle()
    {
        // The castle's floors (clear points, rewards, special terms) are loaded first; the window
        // opens once they arrive.
        WebServerModule.instance.Request(new DevilCastleListRequest(OnCompleteCastleList));
    }

    private void OnCompleteCastleList()
    {
        // The window swap waits for the fade-in so it happens behind the black screen.
        BlackScene.instance.SetFadeIn(OnClickProcess);
    }
    
    private void OnClickProcess()
    {
        _objectDevilCastleWindow.SetActive(true);
        _objectMenuParent.SetActive(false);
    }
    #endregion
}
#endregion

/*
 * Builds the quick-start button's label from the last played season, stage and level, and hides
 * the button when the saved stage cannot be resolved. The label is a localized prefix, then a
 * bracketed localized level word, then "chapter-stage". It is sent to the number object through
 * SetText.
 */
using System.Text;
using UnityEngine;

public class CampaignQuickStartButton : MonoBehaviour
{
    public GameObject _objectEff;
    public GameObject _objectNum;
    public GameObject _objectCampaignModeGUI;

    void SetAutoQuickInfo()
    {
        // 시즌 정보 설정
        int _seasonType = UserCampaignManager.GetLastSelectModeSeason();
        int _stageNumber = UserCampaignManager.GetLastPlayStageNumber(_seasonType);
        int _stageLevel = UserCampaignManager.GetLastPlayStageLevel(_seasonType);

        //스테이지 넘버와 챕터 넘버 가져옴
        CampaignModeBattleBasic _basic = CampaignModeData.Data(_seasonType).GetCampaignBattleBasicByNumber(_stageNumber);

        if (_basic == null)
        {
            // 잘못된 넘버
            GameUtil.Log("CampaignQuickStartButton : [ Error ] Stage " + _stageNumber);
            gameObject.SetActive(false);
            return;;
        }

        // 마지막 스테이지면 마지막으로 
        if (_basic._index == CampaignModeData.Data(_seasonType).GetBattleListCount() ||
            _basic._index < _stageNumber)
        {
            // When the found battle is the season's last, or its index is below the stored number,
            // the stage number is clamped to the battle count before its in-chapter position is
            // looked up.
            _stageNumber = CampaignModeData.Data(_seasonType).GetBattleListCount();
        }
        
        int _chapterNumber = _basic._chapterIndex;
        int _stageIndex = CampaignModeData.Data(_seasonType).GetChapterStageNumberByNumber(_stageNumber);

        // -1 is the not-found result of these lookups; either one hides the button and logs.
        if (_chapterNumber == -1 || _stageIndex == -1)
        {
            GameUtil.Log("CampaignQuickStartButton : [ Error ] NotFindNumber  _chapterNumber : -1 _stageNumber : -1");
            gameObject.SetActive(false);
            return;
        }

        // 값 대입
        _objectEff.SetActive(true);

        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Length = 0;
        sb.Append(LocalTextData.GetLocalText(1195)).Append(" ");     // 계속하기
        sb.Append("[");
        // Level 0 picks one localized word; every other level value picks the other.
        if (_stageLevel == 0)
        {
            sb.Append(LocalTextData.GetLocalText(1191));
        }
        else
        {
            sb.Append(LocalTextData.GetLocalText(1192));   
        }
        sb.Append("]").Append(_chapterNumber).Append("-").Append(_stageIndex);

        //텍스트 설정
        GameUtil.Log("Find Numbers Chapter and Stage");
        _objectNum.SendMessage("SetText", sb.ToString());
    }
}

/*
 * Shows one chapter tile on a campaign season map. It positions the tile from chapter data, then
 * colours the chapter number and swaps the field sprite depending on whether the chapter is
 * before, at or after the player's current chapter. It also shows two stars, one per level.
 * SetSeasonInfo must run before SetObjectByIndex, because the chapter lookup reads _seasonNum.
 * UpdateItem does nothing until SetObjectByIndex has found a chapter. A click forwards the chapter
 * data to the event trigger object.
 */
using UnityEngine;

public class CampaignModeTile : MonoBehaviour
{
    public GameObject _objectFocurs;
    public GameObject _objectFieldSprite;
    public UILabel _labelChapterNum;
    /// <summary>
    /// Star sprite names; SetStar sends the clear name only when a level's stars are complete, and
    /// the unclear name otherwise.
    /// </summary>
    public string _unClearStarImgName = "star_null";
    public string _clearStarImgName = "icon_star_s2";
    /// <summary>
    /// Indexed 0 and 1 by UpdateItem and SetStar, one star per level, so it needs at least two
    /// entries.
    /// </summary>
    public GameObject[] _objectStars;
    public Color _unClearColorTop;
    public Color _unClearColorBot;
    public Color _clearColorTop;
    public Color _clearColorBot;

    /// <summary>
    /// Sprite names sent through ChangeSpriteByName for the cleared, current and unopened chapter
    /// looks.
    /// </summary>
    private string _strCompletField = "campaign_object3";
    private string _strCurrentField = "campaign_object2";
    private string _strUnOpenField = "campaign_object1";

    private CampaignModeChapterBasic _chapterBasic = null;
    private GameObject _objectEventTrigger = null;
    private int _seasonNum = 0;
    private void SetSeasonInfo(int _season)
    {
        _seasonNum = _season;
    }
    private void SetEventTrigger(GameObject _object) 
    { 
        _objectEventTrigger = _object;
    }
    private void SetObjectByIndex(int _index)
    {
        _chapterBasic = CampaignModeData.Data(_seasonNum).GetChapterBasicbyIndex(_index);
        if (_chapterBasic == null) return;

        // The chapter's stored position is converted by GameUtil.GetStringByVector and applied as
        // the tile's local position.
        transform.localPosition = GameUtil.GetStringByVector(_chapterBasic._objectPosition);
    }
    private void UpdateItem()
    {
        if (_chapterBasic == null) return;

        // Both stars are hidden first; each of the three branches below then calls SetStar, which
        // turns them back on.
        for (int i = 0; i < 2; ++i)
        {
            _objectStars[i].SetActive(false);
        }
        _labelChapterNum.text = _chapterBasic._index.ToString();

        // The player's stage progress at level 0 is mapped to a chapter index. If progress lies in
        // chapter 3, chapters 1 and 2 take the cleared look, chapter 3 the current look, and
        // chapter 4 onward the unopened look.
        int _chapterIndex = CampaignModeData.Data(_seasonNum).GetChapterIndexByNumber(UserCampaignManager.GetStageNumber(_seasonNum, 0));
        
        // The focus marker is hidden by default and shown only in the branch for the current
        // chapter.
        _objectFocurs.SetActive(false);
        if (_chapterBasic._index < _chapterIndex)
        {
            // 클리어한 창의 색상>
            _labelChapterNum.gradientTop = _clearColorTop;
            _labelChapterNum.gradientBottom = _clearColorBot;
            _objectFieldSprite.SendMessage("ChangeSpriteByName", _strCompletField);

            SetStar();

        }
        else if (_chapterBasic._index == _chapterIndex)
        {
            // 현재 진행 상인 창의 색상>
            _labelChapterNum.gradientTop = _clearColorTop;
            _labelChapterNum.gradientBottom = _clearColorBot;
            _objectFocurs.SetActive(true);
            _objectFieldSprite.SendMessage("ChangeSpriteByName", _strCurrentField);

            SetStar();
        }
        else
        {
            // 아직 진행 하지 못한창의 색상>
            _labelChapterNum.gradientTop = _unClearColorTop;
            _labelChapterNum.gradientBottom = _unClearColorBot;
            _objectFieldSprite.SendMessage("ChangeSpriteByName", _strUnOpenField);

            SetStar();
        }
    }

    public void OnClickChapter()
    {
        if (_objectEventTrigger.activeInHierarchy)
        {
            _objectEventTrigger.SendMessage("OnSelectChapter", _chapterBasic);
        }
    }


    /// <summary>
    /// For each of the two levels, totals the player's clear stars over every battle of this
    /// chapter. It sends the clear star sprite only when the total equals three per battle; with 5
    /// battles, a total of 14 of 15 keeps the unclear sprite.
    /// </summary>
    private void SetStar()
    {
        // 별 개수 체크>
        int _maxCount = 0;
        int _curCount = 0;
        for(int i = 0; i < 2; ++i)
        {
            // _maxCount and _curCount are counted per difficulty, so each star needs only its own
            // difficulty. With 4 battles, star 0 needs 12 of 12 and star 1 needs 12 of 12.
            _maxCount = (_chapterBasic._campaignModeBattleList.Count * 3);
            _curCount = 0;

            for (int j = 0; j < _chapterBasic._campaignModeBattleList.Count; ++j)
            {
                _curCount += UserCampaignManager.GetStageClearStar(_seasonNum, i, _chapterBasic._campaignModeBattleList[j]._index);
            }
            string _strImgName = _unClearStarImgName;
            if (_maxCount == _curCount)
            {
                _strImgName = _clearStarImgName;
            }
            _objectStars[i].SetActive(true);
            _objectStars[i].SendMessage("ChangeSpriteByName", _strImgName);
        }
    }
}

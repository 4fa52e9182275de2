/*
 * Shows the expertise gained on a returned territory tile: a centred row of character icons built
 * from the last battle's result data, each given the amount to add, plus a localized message that
 * includes it. SetExpert has to arrive before SetData, since SetData reads the stored amount.
 * Icons are kept in a list and reused on later openings. Closing is refused until SetData has
 * finished, and the window registers with BackButtonManager while enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class TerritorialExpertReward : MonoBehaviour
{
    public GameObject _objectGetRewardMent;         // 영토 전리품 획득 멘트
    public Transform _transformCharIconList;        // 캐릭터 리스트 부모

    private int _rewardExpert = 0;
    /// <summary>
    /// Set at the end of SetData; OnClickClose does nothing until then.
    /// </summary>
    private bool _isReturnComplete = false;
    public float _iconSize = 100.0f;

    public float _fadeEffectSec = 0.25f;            // 숙련도 망토

    private List<GameObject> _charIconList = new List<GameObject>();

    // 활성화 되었을 때.
    private void OnEnable()
    {
        // Reset on each enable so an earlier amount or closable state never carries over.
        _rewardExpert = 0;
        _isReturnComplete = false;
        BackButtonManager.OpenWindow(gameObject);
    }

    // 비활성 되었을 때.
    private void OnDisable()
    {
        BackButtonManager.CloseWindow(gameObject);
    }

    public void OnClickClose()
    {
        if (!_isReturnComplete)
            return;

        // Only active icons are cleared and hidden; all icons stay in the list for reuse.
        for (int i = 0; i < _charIconList.Count; i++)
        {
            if (_charIconList[i].activeSelf)
            {
                _charIconList[i].SendMessage("ClearData");
                _charIconList[i].SetActive(false);
            }
        }

        gameObject.SetActive(false);
    }

    // connect return.
    private void OnClose()
    {
        OnClickClose();
    }

    // 숙련도 설정.
    private void SetExpert(int _expert)
    {
        _rewardExpert = _expert;
    }

    // 데이터 설정.
    private void SetData(TerritoryInvenBasic _territoryInvenBasic)
    {
        List<ResultCharData> _resultCharDataList = BattlePlayManager.ResultData.GetResultCharDataList();
        // With no result characters nothing is built and the window stays unclosable.
        if (_resultCharDataList.Count <= 0)
            return;
        
        gameObject.SendMessage("StopAllProcess");

        // Centres the row: with 3 icons of size 100, size is 100 and the icons sit at x = -100, 0
        // and 100.
        float size = (_resultCharDataList.Count - 1) * (_iconSize * 0.5f);
        GameObject _charIcon = null;
        for (int i = 0, iCount = _resultCharDataList.Count; i < iCount; i++)
        {
            _charIcon = GetCharIcon(i);
            _charIcon.transform.localPosition = new Vector3(-size + _iconSize * i, 0, 0);
            _charIcon.SetActive(true);
            _charIcon.SendMessage("SetResultCharData", _resultCharDataList[i]);
            // Characters already at their growth info's max level get no added expertise but still
            // refresh their level display.
            if (_resultCharDataList[i].GetCharInvenBasic().GetGrowthInfo()._maxLevel > _resultCharDataList[i].GetLevel())
                _charIcon.SendMessage("SetTotalAddExpert", _rewardExpert);

            _charIcon.SendMessage("SetLevelAndExpert");
        }

        // The text depends on whether the tile's inventory state is nonzero; each '@' in it is
        // replaced by the amount.
        int textCode = _territoryInvenBasic.GetInvenState() != 0 ? 2623 : 2622;
        _objectGetRewardMent.SendMessage("SetText", LocalTextData.GetLocalText(textCode).Replace("@", _rewardExpert.ToString()));

        gameObject.SendMessage("ActiveProcess", _fadeEffectSec);

        _isReturnComplete = true;
    }

    // 캐릭터 아이콘.
    private GameObject GetCharIcon(int _index)
    {
        // Reuses the icon at that index if present; otherwise loads the prefab, parents it with
        // unit scale and appends it, and because SetData asks for indices in order the new icon
        // lands at _index.
        if (_charIconList.Count > _index)
            return _charIconList[_index];

        GameObject _charIcon = Instantiate(Resources.Load("Prefabs/GameGUI/ResultCharIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
        Transform _charIconTransform = _charIcon.transform;
        _charIconTransform.parent = _transformCharIconList;
        _charIconTransform.localScale = Vector3.one;

        _charIconList.Add(_charIcon);
        return _charIcon;
    }
}

/*
 * Shows the campaign result buttons. All three are hidden first; then a win shows buttons 0 and 1
 * and a loss shows buttons 2 and 1, and EnableSortButton lays them out right to left.
 */
#region

using System.Collections.Generic;
using UnityEngine;

#endregion

public class CampaignButtonList : MonoBehaviour
{
    public GameObject[]             _objectButton = new GameObject[3];

    private List<GameObject>        _sortList           = new List<GameObject>();

    //--------------------------------
    //캠페인 전투 결과
    private void SetCampaignResultButton(bool _win)
    {
        for (var _i = 0; _i < 3; _i++)
            _objectButton[_i].SetActive(false);

        _sortList.Clear();

        var _campaignModeBattleBasic = BattlePlayManager.GetCampaignModeBattleBasic();
        // With no campaign battle data the method stops here, which leaves every button hidden.
        if (_campaignModeBattleBasic == null)
            return;

        if (_win)
        {
            _sortList.Add(_objectButton[0]);
            _sortList.Add(_objectButton[1]);
        }
        else
        {
            _sortList.Add(_objectButton[2]);
            _sortList.Add(_objectButton[1]);
        }

        EnableSortButton(_sortList);
    }

    private void EnableSortButton(List<GameObject> _buttonlist)
    {
        var _startPosition = Vector3.zero;

        for (var _i = 0; _i < _buttonlist.Count; _i++)
        {
            var _enableButton = _buttonlist[_i];
            _enableButton.SetActive(true);

            if (_i == 0)
                continue;

            var _preButton = _buttonlist[_i - 1];

            var _preSprite = GameUtil.GetSafeComponent<UISprite>(_preButton);
            var _sprite = GameUtil.GetSafeComponent<UISprite>(_enableButton);

            // Each later button moves left from local zero by half its own width plus half the
            // previous button's width, so widths 200 and 160 put the second button at x = -180.
            // The first button keeps its position.
            _startPosition.x -= ((_preSprite.width * 0.5f) + (_sprite.width * 0.5f));
            _enableButton.transform.localPosition = _startPosition;
        }
    }
}

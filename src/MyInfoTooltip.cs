/*
 * Fills a level tooltip with three name/value rows: the current level's max cost, the next level's
 * max cost and the experience still needed to level up. The rows are collected into two parallel
 * lists, and the sprite height grows by one line height per row. Labels are paired with rows by
 * index, and any surplus labels are hidden.
 */
using System.Collections;
using UnityEngine;

public class MyInfoTooltip : MonoBehaviour
{
    public UISprite _spriteTooltip = null;
    public UILabel _labelTitle = null;
    public UILabel[] _labelValueName = null;
    public UILabel[] _labelValueNumber = null;
    public Vector2 _normalSize = Vector2.zero;
    public float _lineHeight = 0f;

    private ArrayList _valueNameList = new ArrayList();
    private ArrayList _valueNumberList = new ArrayList();

    public void OpenTooltip()
    {
        _spriteTooltip.gameObject.SetActive(true);

        _labelTitle.text = "Lv." + UserDataManager.UserData.GetLevel();

        _valueNameList.Clear();
        _valueNumberList.Clear();

        _valueNameList.Add(LocalTextData.GetLocalText(ConstString.ID_178));
        _valueNumberList.Add(UserLevelupInfoData.GetLevelMaxCost(UserDataManager.UserData.GetLevel()).ToString());

        _valueNameList.Add(LocalTextData.GetLocalText(ConstString.ID_179));
        _valueNumberList.Add(UserLevelupInfoData.GetLevelMaxCost((short)(UserDataManager.UserData.GetLevel() + 1)).ToString());

        _valueNameList.Add(LocalTextData.GetLocalText(ConstString.ID_180));

        // Remaining experience is the level's maximum minus the current experience, computed in
        // unsigned arithmetic.
        uint _exp = UserLevelupInfoData.GetLevelMaxExp(UserDataManager.UserData.GetLevel()) - UserDataManager.UserData.GetExp();
        _valueNumberList.Add(_exp.ToString());

        // Example: a normal height of 100 and a line height of 20 give 100 + 20 * 3 = 160.
        _spriteTooltip.height = (int)(_normalSize.y + (_lineHeight * _valueNameList.Count));

        int i = 0;

        foreach (UILabel label in _labelValueName)
        {
            if (i < _valueNameList.Count)
            {
                label.gameObject.SetActive(true);
                label.text = (string)_valueNameList[i++];
            }
            else
            {
                label.gameObject.SetActive(false);
            }
        }

        i = 0;

        foreach (UILabel label in _labelValueNumber)
        {
            if (i < _valueNumberList.Count)
            {
                label.gameObject.SetActive(true);
                label.text = (string)_valueNumberList[i++];
            }
            else
            {
                label.gameObject.SetActive(false); ;
            }
        }
    }
    public void CloseTooltip()
    {
        _spriteTooltip.gameObject.SetActive(false);
    }
}

/*
 * Fills an equipment icon from an EquipmentBasic: main image, a second image for dual-image items,
 * a star sprite, a background grade and an optional upgrade level label. SetEquipmentBasic must
 * come first, since SetEquipmentGrade reads the stored item.
 */
using UnityEngine;

public class EquipIcon : MonoBehaviour
{
    public GameObject _objectIcon1;
    public GameObject _objectIcon2;
    public GameObject _objectLevel;
    public GameObject _objectBackground;
    public UISprite _spriteStar;

    private string _iconName = "icon_star_gold";

    EquipmentBasic _equipmentBasic = null;

	private void SetEquipmentBasic(EquipmentBasic _basic)
    {
        // The level is hidden first so no label from an earlier item remains; only
        // SetEquipmentGrade shows it again.
        SetActiveLevel(false);

        _equipmentBasic = _basic;
        // On null, the earlier item's images stay on screen.
        if (_equipmentBasic == null)
        {
            GameUtil.Log("Null EquipBasic Developing");
            return;
        }

        _objectIcon1.SendMessage("ChangeSpriteByPath", _equipmentBasic._mainBasic._imageName);
        if (_equipmentBasic._mainBasic.IsDuelImg())
        {
            _objectIcon2.SetActive(true);
            _objectIcon2.SendMessage("ChangeSpriteByPath", _equipmentBasic._mainBasic._imageName2);
        }
        else
        {
            _objectIcon2.SetActive(false);
        }

        // The star sprite is the base name plus the star count, e.g. 5 gives "icon_star_gold5";
        // MakePixelPerfect then sizes it to that sprite.
        _spriteStar.spriteName = _iconName + _equipmentBasic._mainBasic._star;
        _spriteStar.MakePixelPerfect();

        _objectBackground.SendMessage("SetBackgroundGrade", _equipmentBasic._mainBasic._basicGrade);
    }

    private void IsActiveStar(bool _is)
    {
        _spriteStar.gameObject.SetActive(_is);
    }

    private void SetEquipmentGrade()
    {
        // A nonzero power grade such as 7 shows "+7"; 0 hides the label.
        if(_equipmentBasic._subBasic._powerGrade != 0)
        {
            SetActiveLevel(true);
            // levelNum의 숫자만 강화 레벨로 바꾼다
            SetTextLevel(string.Format("+{0}", _equipmentBasic._subBasic._powerGrade));
        }
        else
        {
            SetActiveLevel(false);
        }
    }

    private void DisableEquipmentGrade()
    {
        SetActiveLevel(false);
    }

    private void SetActiveLevel(bool _active)
	{
        // The level object is optional; both level helpers skip it when unassigned.
        if (_objectLevel != null)
            _objectLevel.SetActive(_active);
    }

    private void SetTextLevel(string _value)
    {
        if (_objectLevel != null)
            _objectLevel.SendMessage("SetText", _value);
    }
}

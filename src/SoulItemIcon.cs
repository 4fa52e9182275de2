/*
 * Draws a soul item icon over a background chosen by slot type, with an extra overlay when the
 * item is at max level. Each setter method fills the background first.
 */
using UnityEngine;

public class SoulItemIcon : MonoBehaviour
{
    public GameObject _objectIcon;
    public GameObject _objectTypeBackground;
    public GameObject _objectTypeActive;

    private void SetSoulItemExtendsData(SoulItemExtendsData _data)
    {
        SoulItemBasic basic = _data.GetBasic();
        SetIconBackground(basic._slot);

        // The max-level overlay uses its own slot-based background path and is hidden below max
        // level.
        if (basic.IsMaxLevel(_data.GetLevel()))
        {
            _objectTypeActive.SetActive(true);
            _objectTypeActive.SendMessage("ChangeSpriteByPath", SoulItemInfoData.GetBackgroundMaxPathByType(basic._slot));
        }
        else
        {
            _objectTypeActive.SetActive(false);
        }

        _objectIcon.SetActive(true);
        _objectIcon.SendMessage("ChangeSpriteByPath", basic._iconImagePath);
    }

    /// <summary>
    /// Shows an item from its basic data alone, so there is no level and the max-level overlay
    /// stays hidden.
    /// </summary>
    private void SetSoulItemIcon(SoulItemBasic _basic)
    {
        SetIconBackground(_basic._slot);

        _objectTypeActive.SetActive(false);
        _objectIcon.SetActive(true);
        _objectIcon.SendMessage("ChangeSpriteByPath", _basic._iconImagePath);
    }

    /// <summary>
    /// Applies one scale to both the background and the max-level overlay so they stay aligned.
    /// </summary>
    private void SetBackGoundSacle(Vector3 _scale)
    {
        Transform t = _objectTypeBackground.transform;
        if (t != null)
        {
            t.localScale = _scale;
        }

        t = _objectTypeActive.transform;
        if (t != null)
        {
            t.localScale = _scale;
        }

    }

    /// <summary>
    /// An empty slot keeps only its slot-type background.
    /// </summary>
    private void SetEmptyIcon(int _slot)
    {
        _objectIcon.SetActive(false);
        _objectTypeActive.SetActive(false);
        SetIconBackground(_slot);
    }

    private void SetIconBackground(int _slot)
    {
        _objectTypeBackground.SetActive(true);
        _objectTypeBackground.SendMessage("ChangeSpriteByPath", SoulItemInfoData.GetBackgroundPathByType(_slot));

    }
}

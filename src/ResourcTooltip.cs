/*
 * Shows and hides a tooltip for one resource. SetToolTipResource stores the resource code.
 * OpenToolTip fills the title and description from ResourcesData and resizes the background to fit
 * the printed text.
 */
using System;
using UnityEngine;

/// <summary>
/// 재화 툴팁
/// </summary>
public class ResourcTooltip : MonoBehaviour 
{
    public GameObject _toolTipObject;            // 툴팁 오브젝트

    public UISprite _backGroundSprite;            // 백그라운드 스프라이트
    public UILabel _titleLabel;                  // 타이틀 라벨
    public UILabel _descriptionLabel;            // 설명 라벨

    int _resourceCode = 0;                            // 재화코드

    void SetToolTipResource(int _rC)
    {
        _resourceCode = _rC;
    }

    // 툴팁 열기
    public void OpenToolTip()
    {
        NGUITools.SetActive(_toolTipObject, true);

        // With a code of 0 or less, or a code ResourcesData does not find, the tooltip is shown
        // without changing its text or size.
        if (_resourceCode > 0)
        {
            ResourcesBasic _rb = ResourcesData.GetResourcesBasicByCode(_resourceCode);

            if (_rb == null)
                return;

            if (_titleLabel != null)
                _titleLabel.text = _rb._name;

            if (_descriptionLabel != null)
                _descriptionLabel.text = _rb._tooltipHelp.Replace('$', ' ').Replace('^', '\n');

            Transform _tt = _titleLabel.transform;
            Transform _dt = _descriptionLabel.transform;

            float _width = 0;
            float _height = _descriptionLabel.printedSize.y * _dt.localScale.y;

            if (_titleLabel.width > _descriptionLabel.width)
                _width = _titleLabel.printedSize.x * _tt.localScale.x;
            else
                _width = _descriptionLabel.printedSize.x * _dt.localScale.x;

            Vector4 _vp = _backGroundSprite.border;

            // Adds both border sides plus twice the gap between the description's offset and the
            // border. For example, with border (10, 10, 10, 10), the description at (20, -25) and
            // a printed size of 200 by 60 at scale 1, width is 200 + 20 + 20 = 240 and height is
            // 60 + 20 + 30 = 110. The height is then set to 110 - 30 = 80 below.
            _width += _vp.x + _vp.z + (_dt.localPosition.x - _vp.x) * 2;
            _height += _vp.y + _vp.w + ((-_dt.localPosition.y - _vp.y) * 2);

            _backGroundSprite.width = Mathf.RoundToInt(_width);
            _backGroundSprite.height = Mathf.RoundToInt(_height - 30);
        }
    }

    // 툴팁 닫기
    public void CloseToolTip()
    {
        NGUITools.SetActive(_toolTipObject, false);
    }

	
}

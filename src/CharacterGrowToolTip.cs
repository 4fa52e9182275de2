/*
 * Shows a tooltip for a resource code: it fills the title and description from the resource data,
 * then resizes the background sprite around the printed text. A code of zero or below shows the
 * tooltip without changing its text or size, and an unknown code hides it again.
 */
using UnityEngine;

public class CharacterGrowToolTip : MonoBehaviour {
    public GameObject _toolTipObject;
    public UISprite _backGroundSprite;
    public UILabel _titleLabel;
    public UILabel _descriptionLabel;

    Transform _toolTipTrans;

    // 툴팁 오픈 
    private void OpenToolTip(int _resourceCode)
    {
        NGUITools.SetActive(_toolTipObject, true);

        if (_resourceCode > 0 )
        {
            if (_toolTipTrans == null) _toolTipTrans = _toolTipObject.transform;

            ResourcesBasic _basic = ResourcesData.GetResourcesBasicByCode(_resourceCode);

            if( _basic == null )
            {
                NGUITools.SetActive(_toolTipObject, false);
                return;
            }

            _titleLabel.text = _basic._name ;
            // Resource help text marks spaces with "$" and line breaks with "^", and these markers
            // are converted before display.
            _descriptionLabel.text = _basic._tooltipHelp.Replace("$", " ").Replace("^", "\n");

            Transform _titleTrans = _titleLabel.transform;
            Transform _descTrans = _descriptionLabel.transform;

            float _totalWidth = 0f;
            float _totalHeight = _descriptionLabel.printedSize.y * _descTrans.localScale.y;

            // The wider label is chosen by widget width, but its printed size is what gets
            // measured.
            if( _titleLabel.width > _descriptionLabel.width)
            {
                _totalWidth = _titleLabel.printedSize.x * _titleTrans.localScale.x;
            }
            else
            {
                _totalWidth = _descriptionLabel.printedSize.x * _descTrans.localScale.x;
            }

            Vector4 _border = _backGroundSprite.border;

            // The padding is both borders plus twice the gap between the label and the left
            // border. For a printed width of 200, borders of 10 and 10, and a label at x 25, the
            // width is 200 + 20 + 30 = 250.
            _totalWidth += _border.x + _border.z + (_descTrans.localPosition.x - _border.x) * 2;
            // The label sits below the origin, so y is negated. For a printed height of 80,
            // borders of 10 and 10, and a label at y −25, the height is 80 + 20 + 30 = 130.
            _totalHeight += _border.y + _border.w + (-_descTrans.localPosition.y - _border.y) * 2;

            _backGroundSprite.width = Mathf.RoundToInt( _totalWidth );
            _backGroundSprite.height = Mathf.RoundToInt( _totalHeight - 30 ); 
          
        }
    }

    // 툴팁 숨김
    private void CloseToolTip()
    {
        NGUITools.SetActive(_toolTipObject, false);
    }
}

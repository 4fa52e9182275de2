/*
 * Draws a currency icon from an element type and count that are stored together in a small value
 * struct. SetCurrencyIcon and SetEXCurrencyIcon pick the sprite path and hide the count label.
 * SetItemCount then shows the count, formatted according to the stored type. The stored data must
 * be set before SetItemCount; otherwise the default struct reports element type 0 and the count is
 * shown unformatted.
 */
using UnityEngine;

struct CurrencyIconData
{
    private int _elementType;  
	private int _count;
    
    public CurrencyIconData(int _t, int _c)
    {
        _elementType = _t;        
		_count = _c;
    }

    public int GetElementType()
    {
        return _elementType;
    }   
	
	public int GetCount()
	{
        return _count;
	}
}

public class CurrencyIcon : MonoBehaviour 
{
    public GameObject _objectIcon;
	public GameObject _objectCount;

    CurrencyIconData _iconData;

	void SetCurrencyIcon(CurrencyIconData _data) 
    {
        // The UI image path also takes the count, so the sprite chosen can depend on the amount.
        string path = ElementResourceData.GetElementResourceUiImagePath(_data.GetElementType(), 0, _data.GetCount());
        _iconData = _data;

        _objectIcon.SendMessage("ChangeSpriteByPath", path);

		if (_objectCount)
			_objectCount.SetActive(false);
	}

    void SetEXCurrencyIcon(CurrencyIconData _data) 
    {
        // Uses the plain icon path, which ignores the count.
        string path = ElementResourceData.GetElementResourceIconPath(_data.GetElementType(), 0);
       
        if (_objectCount)
            _objectCount.SetActive(false);

        _iconData = _data;
        _objectIcon.SendMessage("ChangeSpriteByPath", path);
    }

	void SetItemCount(int _count)
	{
        if (_objectCount)
        {
            _objectCount.SetActive(true);
            string countText = string.Empty;
			// Gold and type 8 get group separators (for example, 1234567 becomes "1,234,567" under
			// an English culture). Other types use plain digits.
			if( _iconData.GetElementType() == (int)ElementType.ET_GOLD || _iconData.GetElementType() == 8)
            {
                countText = string.Format("{0:n0}", _count);
            }
            else
            {
                countText = _count.ToString();
            }

             _objectCount.SendMessage("SetText",
                countText);
        }
	}
}

/*
 * Shows an integer as a row of digit sprites taken from this object's child UISprites, each named
 * _textureName followed by the digit character. Init collects those children once, leaving out
 * _lastObject, and hides them. SetNumber then shows one sprite per digit in child order, hides the
 * rest, and places _lastObject after the last digit.
 */
using System.Collections;
using UnityEngine;

public class nguiSpriteNumber : MonoBehaviour
{
    public Vector2 _size;
    public float _offset;
    public float _numberGap;
    public string _textureName;
    public float _lastObjectWidth;
    public GameObject _lastObject;
    public bool _isLeftSort;

    private bool _arrayListOk = false;
    private ArrayList _spriteList = new ArrayList();

    private void Init()
    {
        if (_arrayListOk)
        {
            return;
        }

        _arrayListOk = true;

        Transform _myTransform = gameObject.transform;

        for (int _child = 0; _child < _myTransform.childCount; _child++)
        {
            Transform _element = _myTransform.GetChild(_child);

            if (_lastObject && _lastObject.transform == _element)
            {
                continue;
            }

            UISprite _sprite = GameUtil.GetSafeComponent<UISprite>(_element.gameObject);

            if (_sprite)
            {
                _spriteList.Add(_sprite);
                _element.gameObject.SetActive(false);
            }
        }
    }

    private void SetTextureName(string _name)
    {
        _textureName = _name;
    }

    private void SetNumber(int _number)
    {
        Init();

        int _numberIndex = 0;
        string _numberString = _number.ToString();

        float _offsetPos = _offset;
        // Centers the row, since digits advance by _size.x - _numberGap; for example, 3 digits
        // with _size.x 20, gap 2, _offset 0 and no last object give (60 - 4) / 2 - 10 = 18, so the
        // digits sit at x -18, 0 and 18.
        _offsetPos += ((_size.x * _numberString.Length - _numberGap * (_numberString.Length - 1)) * 0.5f) - (_size.x * 0.5f);
        _offsetPos += _lastObjectWidth * 0.5f;

        if (_isLeftSort)
        {
            _offsetPos = 0.0f;
        }

        foreach (UISprite _sprite in _spriteList)
        {
            if (_numberIndex < _numberString.Length)
            {
                _sprite.gameObject.SetActive(true);
                Transform _transform = _sprite.transform;
                // A negative number includes '-', so it needs a sprite named _textureName plus
                // '-'; digits beyond the number of child sprites are not shown.
                _sprite.spriteName = _textureName + _numberString[_numberIndex++];
                _transform.localPosition = new Vector3(-_offsetPos, _transform.localPosition.y, _transform.localPosition.z);
                _offsetPos -= _size.x - _numberGap;
            }
            else
            {
                _sprite.gameObject.SetActive(false);
            }
        }

        if (_lastObject)
        {
            Transform _transform = _lastObject.transform;
            _transform.localPosition = new Vector3(-_offsetPos, _transform.localPosition.y, _transform.localPosition.z);
        }
    }
}

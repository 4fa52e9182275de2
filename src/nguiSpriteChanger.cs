/*
 * Changes the atlas, sprite and color of one UISprite, resolving atlas names through
 * nguiSpriteManager.GetAtlas; each name change is skipped when the value already matches, and
 * _isSnap resizes the sprite to its pixel size after a sprite change.
 */
using UnityEngine;

public class nguiSpriteChanger : MonoBehaviour
{
    public UISprite _uiSprite;
    public bool _isSnap;

    private void EmptySprite()
    {
        _uiSprite.atlas = null;
        _uiSprite.spriteName = string.Empty;
    }

    private void ChangeAtlasByName(string _name)
    {
        if (_uiSprite.atlas != null && _uiSprite.atlas.name == _name)
        {
            return;
        }
        
        _uiSprite.atlas = nguiSpriteManager.GetAtlas(_name);
    }

    private void ChangeSpriteByName(string _name)
    {
        if (_uiSprite.spriteName == _name)
        {
            return;
        }

        _uiSprite.spriteName = _name;
        
        if (_isSnap)
        {
            MakePixelPerfect();
        }
    }

    private void ChangeSpriteByPath(string _path)
    {
        // The path holds the atlas name and the sprite name separated by '*'; for example,
        // "Icons*Star" sets atlas Icons and then sprite Star, and any further parts are ignored.
        string[] _array = _path.Split('*');

        if (_array.Length < 2)
        {
            GameUtil.Log("ChangeSpriteByPath Error Path!!!!! : " + _path);
            return;
        }

        ChangeAtlasByName(_array[0]);
        ChangeSpriteByName(_array[1]);

        // This resizes again even when the sprite name did not change, because the atlas may have
        // changed.
        if (_isSnap)
        {
            MakePixelPerfect();
        }
    }

    private void SetSpriteColor(Color _c)
    {
        _uiSprite.color = _c;
    }

    private void SetSpriteColor(Color32 _c)
    {
        _uiSprite.color = _c;
    }

    private void MakePixelPerfect()
    {
        _uiSprite.MakePixelPerfect();
    }
}

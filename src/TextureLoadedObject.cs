/*
 * Holds a loaded texture with a last-access time that construction and GetTextureObject refresh.
 * IsTimeOutLoaded is true once whole idle seconds reach the limit, and negative elapsed time is
 * clamped to 0.
 */
using System;
using UnityEngine;

public class TextureLoadedObject
{
    private long		_syncLoadedTicks = 0;
    private Texture		_textureObject = null;

    public TextureLoadedObject(Texture _obj)
    {
        _syncLoadedTicks = DateTime.Now.Ticks;
        _textureObject = _obj;
    }

    public Texture GetTextureObject()
    {
        _syncLoadedTicks = DateTime.Now.Ticks;
        return _textureObject;
    }

    public bool IsTimeOutLoaded(int _limitSec)
    {
		long dataOverSeconds = (long)( DateTime.Now.Ticks - _syncLoadedTicks ) / (int)1e7;
		int overSeconds = Mathf.Max(0, (int)dataOverSeconds);
			
        if (overSeconds < _limitSec)
            return false;
        return true;
    }
}

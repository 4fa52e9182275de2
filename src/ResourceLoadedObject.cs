/*
 * Wraps a loaded object with a last-access time that construction and GetResourceObject refresh.
 * IsTimeOutLoaded is true once whole idle seconds reach the limit; with a limit of 60, 60.9 s idle
 * gives true.
 */
using System;
using UnityEngine;

public class ResourceLoadedObject
{
    private long	_syncLoadedTicks = 0;
    private object	_resourceObject = null;

    public ResourceLoadedObject(object _obj)
    {
        _syncLoadedTicks = DateTime.Now.Ticks;
        _resourceObject = _obj;
    }

    public object GetResourceObject()
    {
        _syncLoadedTicks = DateTime.Now.Ticks;
        return _resourceObject;
    }

    public bool IsTimeOutLoaded(int	_limitSec)
    {
        long dataOverSeconds = (long)( DateTime.Now.Ticks - _syncLoadedTicks ) / (int)1e7;
		int overSeconds = Mathf.Max(0, (int)dataOverSeconds);
        if (overSeconds < _limitSec)
            return false;
        return true;
    }

    public void SetObjectNULL()
    {
        _resourceObject = null;
    }
}

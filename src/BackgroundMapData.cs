/*
 * Lazily loads the background map table and returns per-map properties looked up by _index. Each
 * getter calls LoadXML, then scans in order and returns the first row whose _index matches. On no
 * match, each getter returns its own fixed fallback, except the UI colour getter, which uses the
 * first row's colour. ReGameInit nulls the table so the next getter reloads it.
 */
using UnityEngine;

public static class BackgroundMapData
{
    private static BackgroundMapBasicList _backgroundMapBasicList;

    public static void ReGameInit()
    {
        _backgroundMapBasicList = null;
    }

    private static void LoadXML()
    {
        if(_backgroundMapBasicList == null)
        {
            _backgroundMapBasicList = XmlManager.LoadXML("BackgroundMapBasicList", typeof(BackgroundMapBasicList)) as BackgroundMapBasicList;
        }
    }

    public static int GetCount()
    {
        LoadXML();
        // Counts rows; this is not the highest _index.
        return _backgroundMapBasicList._itemList.Count;
    }

    public static string GetPlayMapPath(int _index)
    {
        LoadXML();
        for(int i = 0; i < _backgroundMapBasicList._itemList.Count; ++i)
        {
            if(_backgroundMapBasicList._itemList[i]._index == _index)
            {
                return _backgroundMapBasicList._itemList[i]._playMapPath;
            }
        }

        // An unmatched index gets this fixed path instead of null.
        return "TiledMap1*map1a";
    }

    // #16854 FUI_ChapterChange : 확장 맵 이펙트 추가
    public static string GetPlayMapClorPath(int _index)
    {
        LoadXML();
        for (int i = 0; i < _backgroundMapBasicList._itemList.Count; ++i)
        {
            if (_backgroundMapBasicList._itemList[i]._index == _index)
            {
                return _backgroundMapBasicList._itemList[i]._playMapUIColor;
            }
        }

        // An unmatched index reuses the first row's colour, which needs at least one row or the
        // indexer throws.
        return _backgroundMapBasicList._itemList[0]._playMapUIColor;
    }

    // #16854 FUI_ChapterChange : 확장 맵 이펙트 추가
    public static string GetPlayExtendMapEffect(int _index)
    {
        LoadXML();
        for (int i = 0; i < _backgroundMapBasicList._itemList.Count; ++i)
        {
            if (_backgroundMapBasicList._itemList[i]._index == _index)
            {
                return _backgroundMapBasicList._itemList[i]._playExtendMapEffect;
            }
        }
        
        // Same value as the field's default, so an unmatched index reads like a row that left the
        // effect unset.
        return "none";
    }

    public static float GetPlayMapWidth(int _index)
    {
        LoadXML();
        for (int i = 0; i < _backgroundMapBasicList._itemList.Count; ++i)
        {
            if (_backgroundMapBasicList._itemList[i]._index == _index)
            {
                return _backgroundMapBasicList._itemList[i]._playMapWidth;
            }
        }

        // An unmatched index gets a fixed width.
        return 990.0f;
    }

    public static string GetUiMapPath(int _index)
    {
        LoadXML();
        for (int i = 0; i < _backgroundMapBasicList._itemList.Count; ++i)
        {
            if (_backgroundMapBasicList._itemList[i]._index== _index)
            {
                return _backgroundMapBasicList._itemList[i]._uiMapPath;
            }
        }

        return "BackgroundGUI1*map1s";
    }

    public static string GetBGMSound(int _index)
    {
        LoadXML();
        for (int i = 0; i < _backgroundMapBasicList._itemList.Count; ++i)
        {
            if (_backgroundMapBasicList._itemList[i]._index == _index)
            {
                return _backgroundMapBasicList._itemList[i]._bgmSound;
            }
        }

        // An unmatched index gets a fixed sound name.
        return "BGM_lobby";
    }

}

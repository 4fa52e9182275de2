/*
 * Finds an NGUI atlas by name, first in the Atlas_Ngui asset bundle and then in Resources under
 * Atlas/name/name; it logs and returns null when neither has it. Names containing LocalText or
 * ScoutBanner get the current locale's path appended before both lookups.
 */
using UnityEngine;

public static class nguiSpriteManager
{
    public static UIAtlas GetAtlas(string _path)
    {
        if (_path.Contains("LocalText") || _path.Contains("ScoutBanner"))
        {
            _path += AppLocaleData.Data.LocalePath();
        }
        
        GameObject _resource =  ResourceManager.Load(BundleType.Atlas_Ngui, _path) as GameObject;
        if (_resource)
        {
            return GameUtil.GetSafeComponent<UIAtlas>(_resource);
        }

        _resource = Resources.Load("Atlas/" + _path + "/" + _path, typeof(GameObject)) as GameObject;

        if (_resource)
        {
            return GameUtil.GetSafeComponent<UIAtlas>(_resource);
        }

        GameUtil.Log("nguiAtlasData Error Path!!!!! : Atlas/" + _path + "/" + _path);

        return null;
    }
}

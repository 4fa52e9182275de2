/*
 * Pools NPC GameObjects loaded from prefab asset bundles, keyed by bundle name. GetNpcPrefab
 * reuses an idle pooled object or loads a new one through AddNewPrefabs, then reparents and places
 * it. ReturnNpcPrefab reparents the object back under this manager and deactivates it so a later
 * request can reuse it, or destroys it and releases the bundle once its key has no objects left.
 * Instance finds the manager on a GameObject named NPCUtil, and OnDestroy destroys every pooled
 * object, releases each key's bundle and clears the cached instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class NpcPrefabsManager : MonoBehaviour
{
    public static NpcPrefabsManager Instance
    {
        get
        {
            // The lookup is lazy and the result is cached; it returns null when no NPCUtil object
            // exists or that object lacks this component, and it is tried again on the next
            // access.
            if (_instance == null)
            {
                GameObject _object = GameObject.Find("NPCUtil");
                if (_object != null)
                {
                    _instance = _object.GetComponent<NpcPrefabsManager>();
                }
            }

            return _instance;
        }
    }

    private static NpcPrefabsManager _instance;
    /// <summary>
    /// Maps a prefab bundle key to every object loaded for it, whether it is handed out or idle
    /// under this manager.
    /// </summary>
    private Dictionary<string, List<GameObject>> _npcPrefabDic = new Dictionary<string, List<GameObject>>();

    private void OnDestroy()
    {
        foreach (KeyValuePair<string, List<GameObject>> _pair in _npcPrefabDic)
        {
            List<GameObject> _prefabList = _pair.Value;
            for (int i = 0; i < _prefabList.Count; i++)
            {
                Destroy(_prefabList[i]);
            }
            // The bundle is released once per key, after that key's objects are destroyed; a key
            // whose load failed holds an empty list and still gets this call.
            ResourceManager.RemoveBundleToGameObject(BundleType.Prefab, _pair.Key);
        }
        _npcPrefabDic.Clear();
        _instance = null;
    }

    private GameObject AddNewPrefabs(string _key)
    {
        // The list is created before the load, so a failed load leaves the key with an empty list,
        // and the next GetNpcPrefab finds nothing idle and tries the load again.
        if (_npcPrefabDic.ContainsKey(_key) == false)
        {
            _npcPrefabDic.Add(_key, new List<GameObject>());
        }

        GameObject newObject = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, _key);
        if (newObject != null)
        {
            // The check keeps FadeEffectRecursive from being added twice, so every pooled NPC
            // carries exactly one.
            if (newObject.GetComponent<FadeEffectRecursive>() == null)
            {
                newObject.AddComponent<FadeEffectRecursive>();
            }

            _npcPrefabDic[_key].Add(newObject);
        }
        else
        {
            GameUtil.Log("EmptyObjectPrefabs  : " + _key);
        }
        return newObject;
    }

    public GameObject GetNpcPrefab(string _prefabName, Transform parent)
    {
        return GetNpcPrefab(_prefabName, parent, Vector3.zero, Vector3.one, Quaternion.identity);
    }

    public GameObject GetNpcPrefab(string _prefabName, Transform _parent, Vector3 _pos, Quaternion _rot)
    {
        return GetNpcPrefab(_prefabName, _parent, _pos, Vector3.one, _rot);
    }

    public GameObject GetNpcPrefab(string _prefabName, Transform _parent, Vector3 _pos, Vector3 _scale, Quaternion _rot)
    {
        GameObject _object = null;

        //! 해당 프리팹이 있고, 부모가 NpcPrefabsManager 이면서 비활성화 상태인 오브젝트가 존재하는지?
        if (_npcPrefabDic.ContainsKey(_prefabName))
        {
            List<GameObject> _prefabList = _npcPrefabDic[_prefabName];
            for (int i = 0; i < _prefabList.Count; i++)
            {
                if (_prefabList[i] == null)
                {
                    continue;
                }
                // ReturnNpcPrefab is what puts an object back in this state, so an object that has
                // been handed out stays unavailable until it is returned; destroyed entries
                // compare equal to null and are skipped.
                if (_prefabList[i].transform.parent == transform && _prefabList[i].activeInHierarchy == false)
                {
                    _object = _prefabList[i];
                    break;
                }
            }
        }

        if (_object == null)
        {
            _object = AddNewPrefabs(_prefabName);
        }

        if (_object != null)
        {
            Transform _objectTransform = _object.transform;
            // Position and scale are local to _parent, but rotation is in world space; for
            // example, the two-argument overload puts the object at the parent's origin with scale
            // one and world rotation identity.
            _objectTransform.parent = _parent;
            _objectTransform.localPosition = _pos;
            _objectTransform.localScale = _scale;
            _objectTransform.rotation = _rot;
        }

        return _object;
    }

    public void ReturnNpcPrefab(GameObject _prefab, bool _isDestroy = false)
    {
        if (_prefab == null)
        {
            return;
        }

        // Deactivating the object is not enough to pool it; it must also sit under this transform
        // for GetNpcPrefab to reuse it.
        _prefab.transform.parent = transform;
        NGUITools.SetActive(_prefab, false);

        if (_isDestroy)
        {
            string _key = string.Empty;

            // The object's key isn't stored, so every list is scanned and the first one holding
            // the object is used; when that list empties, the key is dropped and its bundle
            // released, so the next request reloads the bundle.
            foreach (KeyValuePair<string, List<GameObject>> _pair in _npcPrefabDic)
            {
                GameObject _object = _pair.Value.Find(r => r == _prefab);
                if (_object != null)
                {
                    _key = _pair.Key;
                    _pair.Value.Remove(_object);
                    Destroy(_object);
                    if (_pair.Value.Count <= 0)
                    {
                        _npcPrefabDic.Remove(_key);
                        ResourceManager.RemoveBundleToGameObject(BundleType.Prefab, _key);
                    }
                    break;
                }
            }
        }
    }
}

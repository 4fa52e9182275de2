/*
 * Shows the castle info panel for the player's own side, following the same flow as the enemy-team
 * panel. SetCastleInfo stores the castle and fills the title, points and progress bar. It then
 * triggers the sort and the log list and shows the castle's friendly prefab. This panel has no
 * grade-point labels or battle button. The title, sort and log list references are used without
 * null checks, so all of them must be assigned. Prefab copies are cached by name under this
 * transform and reused across calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildWarsCastleInfoMyTeam : MonoBehaviour
{
    public GameObject _objectSort;
    public GameObject _objectLogList;
    public UILabel _labelTitle;
    public UILabel _labelPoint;
    public UILabel _labelMaxPoint;
    public UISprite _spriteProgress;
    public Vector3 _prefabsPos;
    public Vector3 _prefabsScale;

    GuildWarCastleBasic _castleBasic;

    GameObject _object;

    Dictionary<string, GameObject> _castleObjectDic = new Dictionary<string, GameObject> ();

    /// <summary>
    /// OnDisable returns early once quitting has begun or when LoadingManager.IsNotChangeLevel() is
    /// true; otherwise it hides the log list.
    /// </summary>
    bool _isApplicationQuit;
    void OnApplicationQuit()
    {
        _isApplicationQuit = true;
    }
    void OnDisable()
    {
        if (_isApplicationQuit)
            return;
        if (LoadingManager.IsNotChangeLevel())
            return;

        if (_objectLogList != null)
        {
            _objectLogList.SetActive(false);
        }
    }
    void SetCastleInfo(GuildWarCastleBasic _basic)
    {
        // Stored first because SetObjectPrefabs reads _castleBasic.GetPointValue().
        _castleBasic = _basic;
        _labelTitle.text = string.Format("{0}.{1}", _castleBasic._objectIndex, _castleBasic._userId);
        _labelPoint.text = _castleBasic._point.ToString();
        _labelMaxPoint.text = string.Format("/{0}", _castleBasic._maxPoint);
        _spriteProgress.fillAmount = _castleBasic.GetPointValue();
        _objectSort.SendMessage("Sort");

        // The log list is activated before SetCastleLog is sent, since Unity does not deliver
        // SendMessage to inactive objects.
        _objectLogList.SetActive(true);
        _objectLogList.SendMessage("SetCastleLog", _castleBasic);

        var objectBasic = _castleBasic._objectBasic;
        if (objectBasic != null)
        {
            SetObjectPrefabs(objectBasic._friendlyObjectPrefab);
        }
    }
    void SetObjectPrefabs(string _prefabsName)
    {
        // A null or empty friendly prefab name hides the current copy and leaves it referenced, so
        // a later valid name hides it before fetching.
        if (string.IsNullOrEmpty(_prefabsName))
        {
            if (_object != null)
            {
                _object.SetActive(false);
            }
            return;
        }

        // Hide and release first, then fetch by name; the same name brings back the same cached
        // copy rather than a new one.
        if (_object != null)
        {
            _object.SetActive(false);
            _object = null;
        }
        if (_object == null)
        {
            _object = GetPrefabsObejct(_prefabsName);
        }
        if (_object == null)
        {
            GameUtil.Log("ObjectGet Fail" + _prefabsName);
            return;
        }

        Transform _objectTR = _object.transform;
        _objectTR.localPosition = _prefabsPos;
        _objectTR.localScale = _prefabsScale;

        _object.SetActive(true);
        _object.SendMessage("SetCastleValue", _castleBasic.GetPointValue());
    }
    GameObject GetPrefabsObejct(string _prefabsName)
    {
        GameObject _getObject = null;
        // If the cached copy has been destroyed, it reads as null, so it is re-created and stored
        // under the same name.
        if (_castleObjectDic.ContainsKey(_prefabsName))
        {
            _castleObjectDic.TryGetValue(_prefabsName, out _getObject);
        }

        if (_getObject == null)
        {
            _getObject = Instantiate(Resources.Load("Prefabs/GuildGUI/" + _prefabsName, typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            Transform _objectTransform = _getObject.transform;

            GameUtil.ObjectLayerChange(_objectTransform, gameObject.layer);

            _objectTransform.parent = transform;
            _objectTransform.localScale = _prefabsScale;
            _objectTransform.localPosition = new Vector3(0, 0, 0);

            // Starts inactive; SetObjectPrefabs activates it after setting position and scale.
            _getObject.SetActive(false);
            _castleObjectDic[_prefabsName] = _getObject;
        }
        return _getObject;
    }
}

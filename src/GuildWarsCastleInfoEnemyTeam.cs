/*
 * Shows the info panel for a castle held by the enemy side. SetCastleInfo stores the castle data
 * and fills the title, point and progress widgets. It then asks the sort object and the log list
 * to refresh, swaps in the castle's enemy prefab, fills the three grade-point labels and sets the
 * battle button's enable state. Prefab copies are created on first use, cached by name under this
 * transform and reused. _object tracks the copy currently on show. Disabling the panel also hides
 * the log list unless the quit flag or the level check returns early.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildWarsCastleInfoEnemyTeam : MonoBehaviour
{
    public GameObject _objectSort;
    public GameObject _objectLogList;
    public GameObject _objectBattleButton;
    public UILabel _labelTitle;
    public UILabel _labelPoint;
    public UILabel _labelMaxPoint;
    public UISprite _spriteProgress;
    public Vector3 _prefabsPos;
    public Vector3 _prefabsScale;
    public UILabel[] _labelGradePoint;

    private GameObject _object;

    private Dictionary<string, GameObject> _castleObjectDic = new Dictionary<string, GameObject> ();
    private GuildWarCastleBasic _castleBasic;

    /// <summary>
    /// Set once the application begins quitting, so OnDisable returns before touching the log list
    /// during shutdown.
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
    /// <summary>
    /// _castleBasic is stored first because SetObjectPrefabs later reads it for GetPointValue. The
    /// method is private, but Unity's SendMessage can still reach it by name.
    /// </summary>
    void SetCastleInfo(GuildWarCastleBasic _basic)
    {
        _castleBasic = _basic;
        if(_labelTitle != null)
        {
            // The title is the object index, a dot, then the user id; for example, index 3 and id
            // "abc" give "3.abc".
            _labelTitle.text = string.Format("{0}.{1}", _castleBasic._objectIndex, _castleBasic._userId);
        }
        _labelPoint.text = _castleBasic._point.ToString();
        _labelMaxPoint.text = string.Format("/{0}", _castleBasic._maxPoint);
        // The same GetPointValue result is passed to the shown prefab through SetCastleValue in
        // SetObjectPrefabs.
        _spriteProgress.fillAmount = _castleBasic.GetPointValue();
        _objectSort.SendMessage("Sort");
        if(_objectLogList != null)
        {
            _objectLogList.SetActive(true);
            _objectLogList.SendMessage("SetCastleLog", _castleBasic);
        }

        var objectBasic = _castleBasic._objectBasic;
        if (objectBasic != null)
        {
            SetObjectPrefabs(objectBasic._enemyObjectPrefab);
            SetPointInfo(objectBasic);
        }
        if (_objectBattleButton != null)
        {
            // The bool returned by IsBattleAble, called with false as its second argument, becomes
            // the button's enable state.
            _objectBattleButton.SendMessage("SetButtonEnable", GuildwarMapManager.IsBattleAble(_castleBasic, false));
        }
    }
    /// <summary>
    /// Needs at least three entries in _labelGradePoint, filled with the base points, then the base
    /// times the 2-star bonus, then the base times the 3-star bonus. The int cast drops fractions:
    /// with a 1.25 bonus, 100 points give 125, and 101 points give 126 (126.25 truncated).
    /// </summary>
    void SetPointInfo(GuildBattleObjectBasic _objectBasic)
    {
        int _stagePoint = _objectBasic._guildBattleGetPoint;
        int _halfStarPoint = (int)(_stagePoint * GuildInfoData.GetGuildBattleModeData()._guildBattle2StarBonus);
        int _fullStarPoint = (int)(_stagePoint * GuildInfoData.GetGuildBattleModeData()._guildBattle3StarBonus);

        int _index = 0;
        _labelGradePoint[_index++].text = _stagePoint.ToString();
        _labelGradePoint[_index++].text = _halfStarPoint.ToString();
        _labelGradePoint[_index++].text = _fullStarPoint.ToString();
    }
    void SetObjectPrefabs(string _prefabsName)
    {
        // A null or empty name hides the current copy but keeps the reference, so the next call
        // with a valid name hides it again before fetching.
        if (string.IsNullOrEmpty(_prefabsName))
        {
            if (_object != null)
            {
                _object.SetActive(false);
            }
            return;
        }

        // The shown copy is hidden and released before fetching, so switching names never leaves
        // two copies visible. Asking for the same name returns the same cached copy.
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

        // GetPrefabsObejct places new copies at the local origin; every shown copy is then moved
        // to the inspector position and scale here.
        Transform _objectTR = _object.transform;
        _objectTR.localPosition = _prefabsPos;
        _objectTR.localScale = _prefabsScale;

        _object.SetActive(true);
        _object.SendMessage("SetCastleValue", _castleBasic.GetPointValue());
    }
    GameObject GetPrefabsObejct(string _prefabsName)
    {
        GameObject _getObject = null;
        // If an entry exists but its copy has been destroyed, it compares equal to null under
        // Unity's rules and falls through to a fresh Instantiate.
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

            // New copies start inactive; only SetObjectPrefabs activates them, after positioning.
            _getObject.SetActive(false);
            // A missing key or a destroyed cached copy is the only way in; either way the entry
            // under this name is set to the new copy.
            _castleObjectDic[_prefabsName] = _getObject;
        }
        return _getObject;
    }
}

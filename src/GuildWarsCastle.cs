/*
 * Renders one castle on the guild war map from a GuildWarCastleBasic. SetCastleBasic picks the
 * friendly or enemy prefab by castle type, moves the castle, and fills the name, point label and
 * fill bar with team colors. Prefabs are instantiated once per name and cached under this castle,
 * so switching castles only toggles cached children. A selection effect is toggled by
 * SetSelectObject and OnCloseCastleInfo, and clicks forward the held castle to the event trigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildWarsCastle : MonoBehaviour
{
    public GameObject _objectSort;
    public GameObject _objectSelectEffect;
    public UILabel _labelPoint;
    public UILabel _labelMaxPoint;
    public UILabel _labelObjectName;
    public UISprite _spritePointCurrent;
    public Color[] _teamPointColor = new Color[2];
    public Color[] _teamNameColor = new Color[2];

    public Vector3 _objectScale;

    GameObject _object;
    GameObject _objectEventTrigger;
    GuildWarCastleBasic _castleBasic;
    bool _isApplicationQuit = false;
    Dictionary<string, GameObject> _castleObjectDic = new Dictionary<string, GameObject>();

    void OnApplicationQuit()
    {
        _isApplicationQuit = true;
    }

    void OnDisable()
    {
        // Cleared before the early returns, so the held castle is dropped even on quit or on a
        // disable that skips the cleanup below.
        _castleBasic = null;

        if (_isApplicationQuit)
        {
            return;
        }

        if (LoadingManager.IsNotChangeLevel())
        {
            return;
        }

        if (_object != null)
        {
            _object.SetActive(false);
        }

        if (_objectSelectEffect != null)
        {
            _objectSelectEffect.SetActive(false);
        }
    }


    public void OnClickShowInfo()
    {
        _objectEventTrigger.SendMessage("OnItemClick", _castleBasic);
    }

    void SetSelectObject(GuildWarCastleBasic _selectBasic)
    {
        if (_castleBasic == null || _selectBasic == null)
        {
            _objectSelectEffect.SetActive(false);
        }

        // Compared by reference: a match turns the effect on, and anything else turns it off.
        if (_castleBasic == _selectBasic)
        {
            _objectSelectEffect.SetActive(true);
        }
        else
        {
            _objectSelectEffect.SetActive(false);
        }
    }

    void OnCloseCastleInfo()
    {
        _objectSelectEffect.SetActive(false);
    }

    void SetEventTrigger(GameObject _object)
    {
        _objectEventTrigger = _object;
    }

    void SetCastleBasic(GuildWarCastleBasic _basic)
    {
        // Switching to a different castle clears the selection effect, while refreshing the same
        // castle keeps it.
        if (_castleBasic != _basic)
        {
            _objectSelectEffect.SetActive(false);
        }

        _castleBasic = _basic;

        GuildBattleObjectBasic _objectBasic = _castleBasic._objectBasic;

        if (_objectBasic != null)
        {
            // Attacker castles use the friendly prefab and position; any other type uses the enemy
            // prefab and position.
            if ((int)(_castleBasic.GetGuildwarsCastleType()) == (int)GuildWarCastleType.GWCT_ATTACKER)
            {
                SetObjectPrefabs(_objectBasic._friendlyObjectPrefab, GameUtil.GetStringByVector(_objectBasic._friendlyPosition));
            }
            else
            {
                SetObjectPrefabs(_objectBasic._enemyObjectPrefab, GameUtil.GetStringByVector(_objectBasic._enemyPosition));
            }
        }

        // The castle type's integer value indexes both color arrays, which hold two entries by
        // default.
        _labelObjectName.color = _teamNameColor[(int)_castleBasic.GetGuildwarsCastleType()];

        _labelObjectName.text = string.Format("{0}.{1}", _castleBasic._objectIndex, _castleBasic._userId);
        // Negative points are shown as 0, so -5 becomes "0", while the max label reads "/max".
        _labelPoint.text = Mathf.Max(0,_castleBasic._point).ToString();
        _labelMaxPoint.text = string.Format("/{0}", _castleBasic._maxPoint.ToString());
        _spritePointCurrent.color = _teamPointColor[(int)_castleBasic.GetGuildwarsCastleType()];
        _spritePointCurrent.fillAmount = _castleBasic.GetPointValue();
        _labelPoint.color = _teamPointColor[(int)_castleBasic.GetGuildwarsCastleType()];
        _objectSort.SendMessage("Sort");
    }

    void SetObjectPrefabs(string _prefabsName, Vector3 _pos)
    {
        // An empty prefab name hides the current prefab and leaves the castle's position
        // unchanged.
        if (string.IsNullOrEmpty(_prefabsName))
        {
            if (_object != null)
            {
                _object.SetActive(false);
            }
            return;
        }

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

        // This castle's own transform moves to the prefab's position, and the prefab child stays
        // at its local origin.
        transform.localPosition = _pos;
        Transform _transform = _object.transform;
        _transform.localScale = _objectScale;
        _object.SetActive(true);
        // Passes the point ratio from GetPointValue, the same value used for the fill bar.
        _object.SendMessage("SetCastleValue", _castleBasic.GetPointValue());
    }

    GameObject GetPrefabsObejct(string _prefabsName)
    {
        GameObject _object = null;

        // A cache hit returns the stored child. On a miss, the prefab is loaded, given this
        // object's layer, parented here, hidden and stored under its name.
        if (_castleObjectDic.ContainsKey(_prefabsName))
        {
            _castleObjectDic.TryGetValue(_prefabsName, out _object);
        }

        if (_object == null)
        {
            _object = Instantiate(Resources.Load("Prefabs/GuildGUI/" + _prefabsName, typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            Transform _objectTransform = _object.transform;
            GameUtil.ObjectLayerChange(_objectTransform, gameObject.layer);
            _objectTransform.parent = transform;
            _objectTransform.localScale = _objectScale;
            _objectTransform.localPosition = new Vector3(0, 0, 0);
            _object.SetActive(false);
            _castleObjectDic[_prefabsName] = _object;
        }

        return _object;
    }
}

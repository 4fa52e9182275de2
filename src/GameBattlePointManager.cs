/*
 * Shows battle point pop-ups and keeps per-character world boss point records with a running top
 * three. WorldBossCharPointData computes a base point from the character's stats and the boss type
 * and adds play points to it. GameBattlePointManager stores the records by character code; each
 * add, set or default call passes the record to CheckTopData, which fills up to three top slots
 * and replaces the lowest when a higher total arrives. Pop-ups appear only in world boss or
 * training modes, and SetObjectTransform must run first because it creates the main point object
 * and sets the parent for the pooled ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldBossCharPointData
{
    private int _defaultPoint;
    private int _playPoint;
    private bool _isTopChar;
    public BattleCharData _battleCharData;

    /// <summary>
    /// Attack bosses use damage times the expected critical multiplier: damage 1000, crit rate 0.2
    /// and crit effect 1.5 give 1000 × 1.3 = 1300. Defence bosses use health raised by damage
    /// reduction and dodge: health 10000, reduce 0.2, dodge 0.1 and dodge damage factor 0.5 give
    /// 10000 / 0.8 / 0.95 ≈ 13158. Either value is multiplied by the type's constant, passed
    /// through GameUtil.FloatIssueProcess and cast to int. A missing type basic or another boss
    /// type leaves the base point at 0.
    /// </summary>
    public WorldBossCharPointData(BattleCharData _battleCharData, int _bossType)
    {
        this._battleCharData = _battleCharData;

        // 기본 포인트 계산
        WorldBossTypeBasic _worldBossType = WorldBossData.GetWorldBossTypeBasic(_bossType);
        if (_worldBossType == null)
            return;

        float _value = 0f;
        WorldBossType _bType = (WorldBossType)_bossType;
        switch (_bType)
        {
            case WorldBossType.WBT_ATTACK:
                _value = _battleCharData.GetDamageValueByNotUnion() * (1f + _battleCharData.GetCriticalRate() * _battleCharData.GetCriticalEffectRate()) * _worldBossType._defaultConstValue;
                _defaultPoint = (int)GameUtil.FloatIssueProcess(_value);
                break;

            case WorldBossType.WBT_DEFENCE:
                BattleCharStat _stat = _battleCharData.GetTotalStat();
                _value = _stat.GetMaxHealth() /(1f - _stat.GetDamageReduce()) / (1f - _stat.GetDodgeRate() * CharBalanceData.GetDodgeReduceDamage()) * _worldBossType._defaultConstValue;
                _defaultPoint = (int)GameUtil.FloatIssueProcess(_value);
                break;
        }
    }

    public int DefaultPoint
    {
        get { return _defaultPoint; }
        set { _defaultPoint = value; }
    }

    public int PlayPoint
    {
        get { return _playPoint; }
        set { _playPoint = value; }
    }

    public bool IsTopChar
    {
        get { return _isTopChar; }
        set { _isTopChar = value; }
    }

    /// <summary>
    /// The total used to rank records for the top list.
    /// </summary>
    public int GetTotalPoint()
    {
        return _defaultPoint + _playPoint;
    }
}

public class GameBattlePointManager : MonoBehaviour {
    // ********************************************************************************
    // static
    // ********************************************************************************
    private static GameBattlePointManager s_instance;
    /// <summary>
    /// Finds the scene instance on first access and caches it; if none exists it logs and returns
    /// null.
    /// </summary>
    public static GameBattlePointManager instance
    {
        get
        {
            if (null == s_instance)
            {
                s_instance = FindObjectOfType(typeof(GameBattlePointManager)) as GameBattlePointManager;
                if (!s_instance)
                {
                    GameUtil.Log("GameBattlePointManager Fail to Get");
                }
            }

            return s_instance;
        }
    }
    
    private Transform _transform;
    private Transform _transformObject;
    private GameObject _objectPoint;        // 점수 효과

    private GameObject _objectWidget;       // 스킬 치거나 드릴 치는데 사용한 오브젝트

    private bool _isFirst = true;   // 맨 처음 부분 생성시 점수가 나올게 없으니 강제로 false 시킨다.
    public int _defaultPointObjectCount = 5;     // 드릴싸인 점수 보여주는 것 갯수
    private List<GameObject> _defaultPointObjectList = new List<GameObject>();   // 드릴싸인 점수 보여주는 것

    private WorldBossBasic _worldBossBasic;
    /// <summary>
    /// Size limit of the top list.
    /// </summary>
    private const int MAX_TOP_DATA = 3;
    private List<WorldBossCharPointData> _worldBossCharDataTopList;
    /// <summary>
    /// Keyed by GetChar()._code. It is created only in SetWorldBossCharDefaultPointData, so Add,
    /// Set and Clear depend on that call having run first.
    /// </summary>
    private Dictionary<int, WorldBossCharPointData> _worldBossCharPointDataTable;

    private void Awake()
    {
        _transform = transform;
        _worldBossBasic = BattlePlayManager.GetWorldBossBasic();
    }

    #region 오브젝트 설정
    public void SetObjectWidget(GameObject _objectWidget)
    {
        this._objectWidget = _objectWidget;
    }

    /// <summary>
    /// Stores the parent used later for default-point objects, then creates the main point object
    /// and re-parents it there with zero local position and unit scale.
    /// </summary>
    public void SetObjectTransform(Transform _transformObject)
    {
        this._transformObject = _transformObject;
        CreatePointObject();
        _objectPoint.transform.parent = _transformObject;
        _objectPoint.transform.localPosition = Vector3.zero;
        _objectPoint.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// The widget is updated on every call in point mode; the pop-up is shown only for a non-zero
    /// point, and repeated calls reuse the same object.
    /// </summary>
    public void SetPointObject(int _point)
    {
        if (IsBattlePointMode() == false)
            return;

        _objectWidget.SendMessage("SetPoint");

        if (_point != 0)
        {
            _objectPoint.SetActive(true);
            _objectPoint.SendMessage("SetView", _point);
        }
    }

    /// <summary>
    /// The result depends only on the mode: both later branches return false.
    /// </summary>
    private bool IsBattlePointMode()
    {
        if(BattlePlayManager.IsWorldBossOrTraing() == true)
            return true;

        if (_objectWidget == null)
            return false;

        return false;
    }

    private void CreatePointObject()
    {
        _objectPoint = GameUtil.GetPrefabs("Prefabs/Play/BattlePointObject", _transform);
        _objectPoint.SetActive(false);
    }
    #endregion

    #region 드릴싸인 오브젝트 설정
    /// <summary>
    /// The first call after creation only updates the widget and consumes _isFirst; zero points
    /// never show a pop-up.
    /// </summary>
    public void SetDefaultPointObject(int _point)
    {
        if (IsBattlePointMode() == false)
            return;

        _objectWidget.SendMessage("SetPoint");

        if (_isFirst == true)
        {
            _isFirst = false;
            return;
        }

        if (_point == 0)
            return;
        
        GameObject _defaultPointObject = GetDefaultPointObject();
        _defaultPointObject.SetActive(true);
        _defaultPointObject.SendMessage("SetView", _point);
    }

    /// <summary>
    /// Reuses the first object not active in the hierarchy, otherwise creates one, so the pool
    /// grows to the largest number shown at once.
    /// </summary>
    private GameObject GetDefaultPointObject()
    {
        int i, max;
        for (i = 0, max = _defaultPointObjectList.Count; i < max; ++i)
        {
            if (_defaultPointObjectList[i].activeInHierarchy == false)
                return _defaultPointObjectList[i];
        }

        GameObject _newObject = GameUtil.GetPrefabs("Prefabs/Play/BattlePointObject", _transform);
        _newObject.SetActive(false);
        _newObject.transform.parent = _transformObject;
        _newObject.transform.localPosition = Vector3.zero;
        _newObject.transform.localScale = Vector3.one;
        _defaultPointObjectList.Add(_newObject);

        return _newObject;
    }
    #endregion

    #region 월드보스 고유 데이터 관련 
    /// <summary>
    /// Adds to the existing play points; for example, play 200 plus 50 gives 250. A new record
    /// computes its base point first.
    /// </summary>
    public void AddWorldBossCharPointData(BattleCharData _battleCharData, int _point)
    {
        int _charUniquecode = _battleCharData.GetChar()._code;
        if(_worldBossCharPointDataTable.ContainsKey(_charUniquecode) == true)
        {
            _worldBossCharPointDataTable[_charUniquecode].PlayPoint += _point;
        }
        else
        {
            _worldBossCharPointDataTable.Add(_charUniquecode, new WorldBossCharPointData(_battleCharData, _worldBossBasic._bossType));
            _worldBossCharPointDataTable[_charUniquecode].PlayPoint += _point;
        }

        CheckTopData(_worldBossCharPointDataTable[_charUniquecode]);
    }

    /// <summary>
    /// Replaces the play points rather than adding to them.
    /// </summary>
    public void SetWorldBossCharPointData(BattleCharData _battleCharData, int _point)
    {
        int _charUniquecode = _battleCharData.GetChar()._code;
        if (_worldBossCharPointDataTable.ContainsKey(_charUniquecode) == true)
        {
            _worldBossCharPointDataTable[_charUniquecode].PlayPoint = _point;
        }
        else
        {
            _worldBossCharPointDataTable.Add(_charUniquecode, new WorldBossCharPointData(_battleCharData, _worldBossBasic._bossType));
            _worldBossCharPointDataTable[_charUniquecode].PlayPoint = _point;
        }

        CheckTopData(_worldBossCharPointDataTable[_charUniquecode]);
    }

    /// <summary>
    /// For an existing record this only swaps in the new character data; the base point is not
    /// recalculated.
    /// </summary>
    public void SetWorldBossCharDefaultPointData(BattleCharData _battleCharData)
    {
        if (_worldBossCharPointDataTable == null)
            _worldBossCharPointDataTable = new Dictionary<int, WorldBossCharPointData>();

        int _charUniquecode = _battleCharData.GetChar()._code;
        if (_worldBossCharPointDataTable.ContainsKey(_charUniquecode) == true)
        {
            _worldBossCharPointDataTable[_charUniquecode]._battleCharData = _battleCharData;
        }
        else
        {
            _worldBossCharPointDataTable.Add(_charUniquecode, new WorldBossCharPointData(_battleCharData, _worldBossBasic._bossType));
        }

        CheckTopData(_worldBossCharPointDataTable[_charUniquecode]);
    }

    /// <summary>
    /// The top list exists here, since each record in the table has been passed to CheckTopData.
    /// </summary>
    public void WorldBossCharPointDataClear()
    {
        if (_worldBossCharPointDataTable != null)
        {
            _worldBossCharDataTopList.Clear();
            _worldBossCharPointDataTable.Clear();
        }
    }

    /// <summary>
    /// Removes the record from both collections. The freed top slot is filled only by the next
    /// CheckTopData call for a record not already in the top list.
    /// </summary>
    public void RemoveWorldBossCharPointData(int _charCode)
    {
        if (_worldBossCharPointDataTable == null)
            return;

        if (_worldBossCharPointDataTable.ContainsKey(_charCode) == true)
        {
            if (_worldBossCharDataTopList != null)
            {
                for (int i = 0, max = _worldBossCharDataTopList.Count; i < max; ++i)
                {
                    if (_charCode == _worldBossCharDataTopList[i]._battleCharData.GetChar()._code)
                    {
                        _worldBossCharDataTopList.RemoveAt(i);
                        break;
                    }
                }
            }

            _worldBossCharPointDataTable.Remove(_charCode);
        }
    }

    public WorldBossCharPointData GetWorldBossCharPointData(int _charCode)
    {
        if (_worldBossCharPointDataTable == null)
            return null;

        if (_worldBossCharPointDataTable.ContainsKey(_charCode))
            return _worldBossCharPointDataTable[_charCode];

        GameUtil.LogWarning("GameBattlePointManager GetWorldBossCharPointData _worldBossCharPointDataTable not contains");
        return null;
    }

    /// <summary>
    /// Example: the top list holds totals 500, 300 and 200, and a record with 250 arrives. After
    /// sorting, the last entry is 200; 250 &gt; 200, so 200 is dropped and 250 is appended,
    /// unsorted until the next check. A total equal to the last entry is not admitted. Records
    /// already in the top list return at once, so their rising totals are not compared again here.
    /// </summary>
    private void CheckTopData(WorldBossCharPointData _data)
    {
        if (_data.IsTopChar == true)
            return;

        if (_worldBossCharDataTopList == null)
            _worldBossCharDataTopList = new List<WorldBossCharPointData>();

        if(_worldBossCharDataTopList.Count < MAX_TOP_DATA)
        {
            _worldBossCharDataTopList.Add(_data);
            _data.IsTopChar = true;
            return;
        }

        // Top 3 안에 있는지 체크 한다.
        SortTopDataList();

        WorldBossCharPointData _hightToChangeData = _worldBossCharDataTopList[_worldBossCharDataTopList.Count - 1];   // 내림차순 정렬 되어 있으니 가장 마지막을 체크해준다.

        // 높은 값보다 크면 Top 3크기 제한을 둬서 바꾸어 줘야 한다. 
        if (_data.GetTotalPoint() > _hightToChangeData.GetTotalPoint())
        {
            _hightToChangeData.IsTopChar = false;
            _worldBossCharDataTopList.Remove(_hightToChangeData);
            _data.IsTopChar = true;
            _worldBossCharDataTopList.Add(_data);
        }
        else
            _data.IsTopChar = false;
    }

    /// <summary>
    /// On equal totals the larger code comes first, so among equal records the smallest code sits
    /// at the end and is the one compared and replaced.
    /// </summary>
    private void SortTopDataList()
    { 
        // 내림차순으로 정렬을 한다.
        _worldBossCharDataTopList.Sort((WorldBossCharPointData x, WorldBossCharPointData y) =>
        {
            int _xCar = x.GetTotalPoint();
            int _yCar = y.GetTotalPoint();

            if(_xCar > _yCar)
                return -1;
            else if(_xCar == _yCar)
                return y._battleCharData.GetChar()._code.CompareTo(x._battleCharData.GetChar()._code);
            else
                return 1;
        });
    }
    #endregion
}

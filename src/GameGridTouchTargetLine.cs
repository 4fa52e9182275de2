/*
 * Draws a targeting indicator from a character's grid slot to its skill target: a line from owner
 * to target, an attack or buff mark at the target, and a help widget when the two sit on different
 * rows. Each team's grid positions arrive through SetBlueBattleGridBatchPos and
 * SetRedBattleGridBatchPos, and SetTouchTargetData reads them by grid index, so they must be set
 * first. Awake loads the three mark objects once, and OnReleaseTarget hides them all again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Message payload that pairs the touched owner slot with the target grid index.
/// </summary>
public class GameGridTouchTargetLineData
{
	public GameGridTouchData _touchData;
	public int _targetGridIndex;
	
	public GameGridTouchTargetLineData(GameGridTouchData _tData, int _gridIndex)
	{
		_touchData = _tData;
		_targetGridIndex = _gridIndex;
	}
}
public class GameGridTouchTargetLine : MonoBehaviour
{
    public GameObject _objectGameWidgetTouchTargetHelp;
    public Vector3[] _blueHelpPos;
    public Vector3[] _redHelpPos;
    private Transform _transGameWidgetTouchTargetHelp;
    /// <summary>
    /// Index 0 is the attack mark, 1 the buff mark and 2 the line; the transform array matches by
    /// index.
    /// </summary>
    private GameObject[] _objectTargetMark = new GameObject[3];
    private Transform[] _transTargetMark = new Transform[3];

    private List<Vector3> _blueGridPosList;
    private List<Vector3> _redGridPosList;
    public string _buffLineName = "effect_N_target3-2";
    public string _attackLineName = "effect_N_target3-1";
    /// <summary>
    /// The z values used for the line's start and for the target mark; x and y come from the grid
    /// lists.
    /// </summary>
    public float _lineZ = 1.0f;
    public float _markZ = 62.0f;
    
    /// <summary>
    /// Each mark is parented here with unit scale and starts hidden.
    /// </summary>
    void Awake()
    {
        if (_objectGameWidgetTouchTargetHelp != null)
        {
            _transGameWidgetTouchTargetHelp = _objectGameWidgetTouchTargetHelp.transform;
        }

        _objectTargetMark[0] = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, "AttackMark1");
		_transTargetMark[0] = _objectTargetMark[0].transform;
		_transTargetMark[0].parent = transform;
		_transTargetMark[0].localScale = Vector3.one;
		_objectTargetMark[0].SetActive(false);
        
        _objectTargetMark[1] = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, "AttackMark2");
		_transTargetMark[1] = _objectTargetMark[1].transform;
		_transTargetMark[1].parent = transform;
		_transTargetMark[1].localScale = Vector3.one;
		_objectTargetMark[1].SetActive(false);

       
        _objectTargetMark[2] = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, "AttackMarkLine");
		_transTargetMark[2] = _objectTargetMark[2].transform;
		_transTargetMark[2].parent = transform;
		_transTargetMark[2].localScale = Vector3.one;
		_objectTargetMark[2].SetActive(false);
    }

    void SetBlueBattleGridBatchPos(List<Vector3> _list)
    {
        _blueGridPosList = _list;
    }
    void SetRedBattleGridBatchPos(List<Vector3> _list)
    {
        _redGridPosList = _list;
    }

    void SetTouchTargetData(GameGridTouchTargetLineData _data)
    {
        if(_objectGameWidgetTouchTargetHelp != null)
        {
            _objectGameWidgetTouchTargetHelp.SetActive(false);
        }
		if (_blueGridPosList == null && _redGridPosList == null)
		{
			GameUtil.Log (" Fail SetGridBatchPos!!!! ");
			return;
		}

        BattleCharData _ownerData = GetBattleCharData(_data._touchData);
        if (_ownerData == null)
        {
			GameUtil.Log ("_ownerData null");
            return;
        }
        int _ownerIndex = _data._touchData.GetGridIndex();
        int _targetIndex = _data._targetGridIndex;
        Vector3 _ownerPosition = GetGridPosByGridIndex(_ownerData.GetTeam(), _ownerIndex);
        Vector3 _targetPosition = Vector3.zero;
        TeamType _targetTeam = TeamType.TEAM_NONE;

		SkillBasic _skill = _ownerData.GetSkill ();
		// Single-target search skills draw no indicator at all.
		if(_skill._searchType == (byte)SEARCH_TYPE.SINGLE)
			return;

        SkillType _skillType = (SkillType)_skill._type;
        // Attack, missile and debuff skills aim at the opposing team, and buffs aim at the owner's
        // own team. Any other type leaves TEAM_NONE, which GetGridPosByGridIndex resolves from the
        // red list.
        switch (_skillType)
        {
            case SkillType.ST_ATTACK:
            case SkillType.ST_MISSILE:
            case SkillType.ST_DEBUFF:
                if(_ownerData.GetTeam() == TeamType.TEAM_BLUE)
                    _targetTeam = TeamType.TEAM_RED;
                else
                    _targetTeam = TeamType.TEAM_BLUE;
                break;
            case SkillType.ST_BUFF:
                if(_ownerData.GetTeam() == TeamType.TEAM_RED)
                    _targetTeam = TeamType.TEAM_RED;
                else
                    _targetTeam = TeamType.TEAM_BLUE;
                break;
        }

        _targetPosition = GetGridPosByGridIndex(_targetTeam, _targetIndex);
        
        _ownerPosition.z = 0.0f;
		
        _targetPosition.z = 0.0f; 
		
				
		float _dis = Vector3.Distance (_ownerPosition, _targetPosition);
		// atan2 of owner minus target gives the direction back toward the owner, and subtracting
		// 180 turns it around. For a target directly to the right, atan2(0, -d) = 180 and 180 -
		// 180 = 0 degrees.
		float _deg = Mathf.Atan2(_ownerPosition.y - _targetPosition.y, _ownerPosition.x - _targetPosition.x)*Mathf.Rad2Deg - 180f;
		
		_transTargetMark[2].rotation = Quaternion.Euler(_transTargetMark[2].eulerAngles.x, _transTargetMark[2].eulerAngles.y, _deg);
		_ownerPosition = new Vector3(_ownerPosition.x, _ownerPosition.y, _lineZ);
		_targetPosition = new Vector3(_targetPosition.x, _targetPosition.y, _markZ);


		// The line's x scale is distance / 8, so a 160-unit gap gives a scale of 20.
		_transTargetMark [2].localScale = new Vector3 (_dis / 8f, 1f, 1f);
		_transTargetMark [2].position = _ownerPosition;
		_objectTargetMark[2].SetActive (true);


        switch (_skillType)
        {
            case SkillType.ST_ATTACK:
            case SkillType.ST_MISSILE:
            case SkillType.ST_DEBUFF:
                _objectTargetMark[2].SendMessage ("ChangeSpriteByName", _attackLineName);

				_objectTargetMark[0].SetActive(true);
				_transTargetMark[0].position = _targetPosition;
                break;

            case SkillType.ST_BUFF:
                _objectTargetMark[2].SendMessage ("ChangeSpriteByName", _buffLineName);
				
				_objectTargetMark[1].SetActive(true);
				_transTargetMark[1].position = _targetPosition;
                // Buffs return here and never reach the row help.
                return;
        }
		// A row is index % 3; for example slots 4 and 7 are both row 1, so a line between them
		// shows no help.
		SetCheckLineHelp(_targetTeam, _ownerIndex % 3, _targetIndex % 3);
    }
    
    void SetCheckLineHelp(TeamType _targetTeam, int _ownerHeightLine, int _targetHeightLine)
    {
		// The help appears only when owner and target rows differ. Its position comes from the
		// owner's row within the target team's array, so each array needs at least three entries.
		if (_ownerHeightLine == _targetHeightLine)
			return;
		if(_objectGameWidgetTouchTargetHelp != null)
		{
			_objectGameWidgetTouchTargetHelp.SetActive(true);
			_objectGameWidgetTouchTargetHelp.SendMessage("Sort");
		}

        if(_objectGameWidgetTouchTargetHelp != null)
        {        		
            if(_targetTeam == TeamType.TEAM_BLUE)
            {
                _transGameWidgetTouchTargetHelp.localPosition = _blueHelpPos[_ownerHeightLine];
            }
            else if(_targetTeam == TeamType.TEAM_RED)
            {
                _transGameWidgetTouchTargetHelp.localPosition = _redHelpPos[_ownerHeightLine];
            }
        }
    }

    Vector3 GetGridPosByGridIndex(TeamType _type, int _gridIndex)
    {
        // Bounds are checked against the blue list only, and any team other than blue reads the
        // red list.
        if (_gridIndex < 0 || _gridIndex >= _blueGridPosList.Count)
            return Vector3.zero;
        if (_type == TeamType.TEAM_BLUE)
        {
            return _blueGridPosList[_gridIndex];
        }
        return _redGridPosList[_gridIndex];
    }
    
    /// <summary>
    /// Same lookup as in the touch manager: the drag copy first, otherwise the team list by index,
    /// and null when the index is out of range.
    /// </summary>
    BattleCharData GetBattleCharData(GameGridTouchData _touchData)
    {
		if (_touchData.GetBattleDragCharData() != null)
			return _touchData.GetBattleDragCharData();
        List<BattleCharData> battleCharDataList = BattlePlayManager.GetTeamBattleCharList(_touchData.GetTeam());
        if (battleCharDataList == null)
            return null;
        if (_touchData.GetGridIndex() < 0 || _touchData.GetGridIndex() >= battleCharDataList.Count)
            return null;
        return battleCharDataList[_touchData.GetGridIndex()];
    }

	/// <summary>
	/// Hides the help widget and all three marks.
	/// </summary>
	void OnReleaseTarget()
	{
		if(_objectGameWidgetTouchTargetHelp != null)
		{
			_objectGameWidgetTouchTargetHelp.SetActive(false);
		}
		for(int i=0; i<3; i++)
		{
			_objectTargetMark[i].SetActive(false);
		}
	}
}

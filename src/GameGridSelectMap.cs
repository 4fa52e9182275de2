/// <summary>
/// Carries one touch on a team grid: its team, grid index, screen position and an optional dragged
/// character. Assigning a character stamps it with this touch's team and grid index.
/// GameGridChangeCharData pairs two grid indices.
/// </summary>
public class GameGridTouchData
{
	TeamType	        _teamType;
	int                 _gridIndex;
	UnityEngine.Vector3	_touchPosition;
	BattleCharData      _battleDragCharData;
	
	public GameGridTouchData(TeamType _team, int _grid, UnityEngine.Vector3 _touchPos, BattleCharData _battleCharData)
	{
		_teamType = _team;
		_gridIndex = _grid;
		_touchPosition = _touchPos;
		SetBattleDragCharData(_battleCharData);
	}
	
	public TeamType GetTeam()
	{
		return _teamType;
	}
	
	public int GetGridIndex()
	{
		return _gridIndex;
	}
	
	public UnityEngine.Vector3 GetPosition()
	{
		return _touchPosition;
	}
	
	public BattleCharData GetBattleDragCharData()
	{
		return _battleDragCharData;
	}
	
	public void SetBattleDragCharData(BattleCharData _battleCharData)
	{
		_battleDragCharData = _battleCharData;
		// A null character is stored without stamping.
		if (null == _battleDragCharData)
		{
			return;
		}
		
		_battleDragCharData.SetTeam(GetTeam());
		_battleDragCharData.SetGridIndex(_gridIndex);
	}
}

public struct GameGridChangeCharData
{
	public int	_leftGridIndex;
	public int	_rightGridIndex;
	
	/// <summary>
	/// Stores the two grid indices as a left and right pair.
	/// </summary>
	public GameGridChangeCharData(int _left, int _right)
	{
		_leftGridIndex 	= _left;
		_rightGridIndex = _right;
	}
}

/*
 * Forwards touch began, moved and ended events to the event trigger object, wrapping each position
 * with this cell's team and grid index. SetGrid, SetTeam and SetEventTrigger must run first,
 * because the trigger object is used without a null check.
 */
using UnityEngine;

public class BattleGridTouch : MonoBehaviour
{
	private void OnTouchBegan(Vector3 _touchPosition)
	{
		// The last argument of the touch data is always null from this class.
		this._objectEventTrigger.SendMessage("OnTouchBegan", new GameGridTouchData(this._teamType, this._gridIndex, _touchPosition, null));
	}

	private void OnTouchMoved(Vector3 _touchPosition)
	{
		this._objectEventTrigger.SendMessage("OnTouchMoved", new GameGridTouchData(this._teamType, this._gridIndex, _touchPosition, null));
	}

	private void OnTouchEnded(Vector3 _touchPosition)
	{
		this._objectEventTrigger.SendMessage("OnTouchEnded", new GameGridTouchData(this._teamType, this._gridIndex, _touchPosition, null));
	}

	private void SetGrid(int _grid)
	{
		this._gridIndex = _grid;
	}

	private void SetTeam(TeamType _team)
	{
		this._teamType = _team;
	}

	private void SetEventTrigger(GameObject _gameObject)
	{
		this._objectEventTrigger = _gameObject;
	}

	private int _gridIndex;

	private TeamType _teamType;

	private GameObject _objectEventTrigger;
}

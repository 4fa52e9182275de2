/// <summary>
/// Holds one game's state: a seed and simulated seconds fixed at construction, plus public turn
/// counters and result, changed directly by callers.
/// </summary>
public class GamePlayElement
{
	public GamePlayElement(int _rSeed, float _simSec)
	{
		this._randomSeed = _rSeed;
		this._simulationSeconds = _simSec;
	}
	/// <summary>
	/// Turn indexes start at -1 and phase and wave counts at 1; other fields keep their defaults.
	/// </summary>
	public int _blueTurnIndex = -1;
	public int _redTurnIndex = -1;
	public int _phaseCount = 1;
	public int _waveCount = 1;
	public int _allTurnCount;
	public int _ownerTeamDieCount;
	public int _randomSeed;
	public float _simulationSeconds;
	public bool _blueTurn;
	public ResultType _resultType;
}

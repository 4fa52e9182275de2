/// <summary>
/// Awake is 0 and the members count up from it.
/// </summary>
public enum eCharGrowType
{
	Awake,
	Evolution,
	DoubleEvolution
}

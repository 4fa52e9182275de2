/// <summary>
/// Holds a single named constant, HIGH_CODE, fixed at 8000; zero names nothing.
/// </summary>
public enum EnemyUnicode
{
    HIGH_CODE = 8000
}

/// <summary>
/// TYPE_ESCAPE is 0 and the members count up from it.
/// </summary>
public enum SpriteType
{
	TYPE_ESCAPE
}

/// <summary>
/// Its one member is 0, so it is also the enum's default value.
/// </summary>
public enum ColorSpriteType
{
    CST_CHARACTER_EFFECT
}

// Stands in for 2D Toolkit's tk2dSpriteCollectionSize (plain: carries no sizes, as nothing is
// drawn).
/// <summary>
/// How a sprite collection's pixels map to world units.
/// </summary>
public class tk2dSpriteCollectionSize
{
}

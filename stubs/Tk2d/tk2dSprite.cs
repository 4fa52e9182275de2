// Stands in for 2D Toolkit's tk2dSprite (plain: keeps state, draws nothing).
/// <summary>
/// A plain sprite of a collection.
/// </summary>
public class tk2dSprite : tk2dBaseSprite
{
}

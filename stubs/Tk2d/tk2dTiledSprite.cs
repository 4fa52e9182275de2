// Stands in for 2D Toolkit's tk2dTiledSprite (plain: keeps state, draws nothing).
/// <summary>
/// A sprite repeated over an area.
/// </summary>
public class tk2dTiledSprite : tk2dBaseSprite
{
}

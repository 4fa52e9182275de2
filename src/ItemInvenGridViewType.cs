/// <summary>
/// Viewer slots of an item grid, indexed by element type; IIGVT_MAX_COUNT is ElementType.ET_END,
/// the length of the viewer name tables.
/// </summary>
public enum ItemInvenGridViewType
{
	IIGVT_MAX_COUNT = ElementType.ET_END
}

/// <summary>
/// Pairs a grow window type with an inventory index for opening.
/// </summary>
public struct GrowthWindowOpenData	
{
	public int _type;
	public uint _index;

	public GrowthWindowOpenData( int _windowType, uint _invenIndex ) {
		_type = _windowType;
		_index = _invenIndex;
	}	
}

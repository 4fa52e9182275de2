/// <summary>
/// Pairs an equipment grow window type (EquipmentGrowWindowType) with the equipment's inventory
/// index that the window opens on.
/// </summary>
public struct EquipmentGrowthWindowOpenData
{
	public int _type;
	public uint _index;

	public EquipmentGrowthWindowOpenData(int _windowType, uint _invenIndex)
	{
		_type = _windowType;
		_index = _invenIndex;
	}
}

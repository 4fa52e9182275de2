using UnityEngine;

/// <summary>
/// Window type and the inventory index to select when the growth window opens.
/// </summary>
public struct SoulItemGrowthWindowOpenData
{
	public int 		_type;			// 소울아이템 창 타입 설정
	public uint		_index;			// 소울아이템 창 오픈시 선택값 받아옴

	public SoulItemGrowthWindowOpenData( int _windowType, uint _invenIndex)
	{
		_type = _windowType;
		_index = _invenIndex;
	}
}

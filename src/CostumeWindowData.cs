using System.Collections.Generic;

/// <summary>
/// Open parameters for the costume window: character inventory index, window type, costume list and
/// title.
/// </summary>
public struct CostumeWindowData {
	
	/// <summary>
	/// Used in the inventory window to name the character whose costume is changed.
	/// </summary>
	public uint _invenIndex;
	public CostumeWindowOpenType _type;
	public List<CostumeBasic> _basicList;
	public string _title;

	/// <summary>
	/// Initializes a new instance of the <see cref="CostumeWindowData"/> struct.
	/// </summary>
	/// <param name="_index">Index.</param>
	/// <param name="_tp">Tp.</param>
	/// <param name="_list">List.</param>
	/// <param name="_t">Title.</param>
	public CostumeWindowData( uint _index, CostumeWindowOpenType _tp, List<CostumeBasic> _list, string _t)
	{
		_invenIndex = _index;
		_type = _tp;
		_basicList = _list;
		 _title = _t;
	}
}

/*
 * Carries what the card viewer needs for one item: its element type and code, a count, two
 * inventory indices, optional battle character data, and the object and method name to notify when
 * the viewer closes. All values come from the constructor. Only the code, count and the two
 * inventory indices have setters.
 */
using UnityEngine;

public class ViewerCardInfo
{
	/// <summary>
	/// Stored as int. ViewerCardWindow narrows it to byte before casting to ElementType, so 257
	/// would act as 1.
	/// </summary>
	private int				_elementType;
	private int 			_code;
	private int				_count;
	
	private uint			_charInvenIndex;
	private uint			_ohterInvenIndex;
	
	private BattleCharData	_charData;
	
	private GameObject		_objectEventTrigger;
	/// <summary>
	/// Method name sent by SendMessage to _objectEventTrigger when the viewer closes. Defaults to
	/// OnCompleteClose.
	/// </summary>
	private string			_closeFunc;
	
	/// <summary>
	/// When true, ViewerCardWindow shows its effect dummy card.
	/// </summary>
	private bool			_showEffect;

	private int				_tabIndex;

	/// <summary>
	/// element, charCode, equipCode, count를 통한 생성자
	/// </summary>
	public ViewerCardInfo( int _elementType, int _code = 0, int _count = 0, uint _charInvenIndex = 0, uint _ohterInvenIndex = 0, BattleCharData _charData = null, GameObject _objectEventTrigger = null, string _closeFunc = "OnCompleteClose", bool _showEffect = false, int _tabIndex = 0 )
	{
		this._elementType			= _elementType;
		this._code					= _code;
		this._count					= _count;
		this._charInvenIndex		= _charInvenIndex;
		this._ohterInvenIndex		= _ohterInvenIndex;
		this._charData				= _charData;
		this._objectEventTrigger	= _objectEventTrigger;
		this._closeFunc				= _closeFunc;
		this._showEffect			= _showEffect;
		this._tabIndex				= _tabIndex;
	}

	public void SetCode( int _c )
	{
		_code = _c;
	}

	public void SetCount( int _value )
	{
		_count = _value;
	}

	public void SetOtherInvenIndex( uint _index )
	{
		_ohterInvenIndex = _index;
	}

	public void SetCharInvenIndex( uint _index )
	{
		_charInvenIndex = _index;
	}

	public int GetElementType()
	{
		return _elementType;
	}

	public int GetCode()
	{
		return _code;
	}

	public int GetCount()
	{
		return _count;
	}

	public uint GetCharInvenIndex()
	{
		return _charInvenIndex;
	}

	public uint GetOtherInvenIndex()
	{
		return _ohterInvenIndex;
	}

	public BattleCharData GetBattleCharData()
	{
		return _charData;
	}

	public GameObject GetObjectEventTrigger()
	{
		return _objectEventTrigger;
	}

	public string GetCloseFunc()
	{
		return _closeFunc;
	}

	public bool IsShowEffect()
	{
		return _showEffect;
	}

	public int GetTabIndex()
	{
		return _tabIndex;
	}
}

/*
 * Shows one buff or debuff icon over a character, with its remaining turn count and magic value.
 * Buffs arrive through StartBuff or StartBuffDirect and leave through EndBuff. The list keeps
 * arrival order and Set displays its last entry, so removing the newest reveals the one before it.
 * Buffs whose _buffSmallIcon is "none" are never listed.
 */
using UnityEngine;
using System.Collections.Generic;
public class BattleCharBuff : MonoBehaviour 
{
#region variables
	public GameObject 		_objectBuff;
	public GameObject		_objectDeBuff;

	public tk2dTextMesh		_tk2dTextMeshBuffCount;
	public tk2dTextMesh		_tk2dTextMeshMagicValueCount;

	public GameObject 		_objectBuffInfinity;
	public GameObject 		_objectBuffCount;

	BattleCharData			_battleCharData = null;
	List<BuffParent> 		_buffParentList = new List<BuffParent>();
#endregion
#region Unity
	void Start()
	{
		DisableObject();
	}

	void OnDestroy()
	{
	}

	void OnDisable()
	{
		DisableObject();
		_buffParentList.Clear();
	}
#endregion
#region Private
	void DisableObject()
	{
		_objectBuff.SetActive(false);
		_objectDeBuff.SetActive(false);
		_objectBuffInfinity.SetActive(false);
		_objectBuffCount.SetActive(false);
	}

	void SetDie()
	{
	}

	void SetBattleCharData(BattleCharData _data)
	{
		_battleCharData = _data;
		
		CharBasic _charBasic = _data.GetChar();
		if( _charBasic == null )
			return;		
	}
#endregion
#region Public

	void StartBuff(BuffParent _parent)
	{
		// Buff
		BuffBasic _buffBasic = _parent.GetBuffBasic();
		if( _buffBasic != null )
		{	
			if(_buffBasic._buffSmallIcon != "none" )
			{
				// StartBuff adds without a duplicate check, while StartBuffDirect skips a buff
				// already in the list.
				_buffParentList.Add(_parent);
				Set();
			}
		}
	}
	void StartBuffDirect(BuffParent _parent)
	{
		// Buff
		BuffBasic _buffBasic = _parent.GetBuffBasic();
		if( _buffBasic != null )
		{	
			if(_buffBasic._buffSmallIcon != "none" )
			{
				if( !_buffParentList.Contains(_parent) )
					_buffParentList.Add(_parent);
				
				Set();
			}
		}
	}
	
	void EndBuff(BuffParent _parent)
	{
		// Without data or a character, every buff is dropped and all objects are hidden.
		if( _battleCharData == null || _battleCharData.GetChar() == null)
		{
			_buffParentList.Clear();
			DisableObject();
			return;
		}
		
		if( _buffParentList.Contains(_parent) )
		{
			_buffParentList.Remove(_parent);
			Set();
		}
	}

	void Set()
	{
		if( _buffParentList.Count > 0 )
		{
			BuffParent _parentCurrent = _buffParentList[_buffParentList.Count - 1];
			BuffBasic _buffBasicCurrent = _parentCurrent.GetBuffBasic();
			string _buffIconName = _buffBasicCurrent._buffSmallIcon;
			
			// Type 1 shows the buff object and hides the debuff, type 2 does the reverse, and any
			// other type leaves the display unchanged.
			if( _buffBasicCurrent._type == 1 )
			{
				// An empty or "none" icon name falls back to the default icon.
				if( string.IsNullOrEmpty(_buffIconName) || _buffIconName == "none" ) 
					_buffIconName = "icon_buff";

				BuffShow( _objectBuff, _buffIconName, _parentCurrent.GetRemainTurnCount(), _parentCurrent.GetRemainMagicValue() );
				if( _objectDeBuff.activeSelf )
					_objectDeBuff.SetActive(false);
				
			}
			else if( _buffBasicCurrent._type == 2 )
			{
				if( string.IsNullOrEmpty(_buffIconName) || _buffIconName == "none" ) 
					_buffIconName = "icon_debuff";
				
				BuffShow( _objectDeBuff, _buffIconName, _parentCurrent.GetRemainTurnCount(), _parentCurrent.GetRemainMagicValue() );
				if( _objectBuff.activeSelf )
					_objectBuff.SetActive(false);
			}
		}
		else
		{
			// An empty list hides the buff, debuff and count objects.
			if( _objectDeBuff.activeSelf )
				_objectDeBuff.SetActive(false);
			
			if( _objectBuff.activeSelf )
				_objectBuff.SetActive(false);

			if( _objectBuffCount.activeSelf )
				_objectBuffCount.SetActive(false);
		}
	}

	void BuffShow( GameObject _object, string _buffIconName, int _count, int _magicValue )
	{
		// On first show the icon fades from transparent to opaque white; when already visible it
		// only swaps the sprite and resets its color to white.
		if( _object.activeSelf == false )
		{
			_object.SetActive(true);
			_object.SendMessage("ChangeSpriteByName", _buffIconName );

			_object.SendMessage("StartFadeEffect", new ColorFadeData( new Color( 1.0f, 1.0f, 1.0f, 0.0f ), 0.0f, new Color( 1.0f, 1.0f, 1.0f, 1.0f ), 0.5f ) );
		}
		else
		{
			_object.SendMessage("ChangeSpriteByName", _buffIconName );
			_object.SendMessage("SetColor", Color.white );
		}
		
		if( _count > 0 )
		{
			if(_objectBuffCount.activeSelf == false)
				_objectBuffCount.SetActive(true);
			
			// A count of 1000 or more shows the infinity object instead of a number; for example,
			// 999 shows "999" and 1000 shows infinity.
			if( _count >= 1000 )
			{
				_tk2dTextMeshBuffCount.gameObject.SetActive(false);
				
				_objectBuffInfinity.SetActive(true);
			}
			else
			{
				_objectBuffInfinity.SetActive(false);
				
				_tk2dTextMeshBuffCount.gameObject.SetActive(true);


				_tk2dTextMeshBuffCount.text = _count.ToString();
				
			}

			// The magic value shows only when it is positive, and only when the turn count is
			// above zero, because the whole block depends on that.
			if( _magicValue > 0 )
			{
				_tk2dTextMeshMagicValueCount.gameObject.SetActive( true );
				
				_tk2dTextMeshMagicValueCount.text = _magicValue.ToString();
			}
			else
			{
				_tk2dTextMeshMagicValueCount.gameObject.SetActive( false );
			}
		}
		else
		{
			_objectBuffCount.SetActive(false);
		}
	}
#endregion
}

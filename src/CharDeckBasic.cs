/*
 * Models the saved custom decks. Each CustomDeckBasic is a named slot holding a fixed number of
 * CharDeckBasic positions, each with a character inventory index and an order number. An inventory
 * index of 0 marks an empty position. A deck is saved as a star-separated string and rebuilt from
 * one. The slot name is kept twice, a committed name and a pending edit, so changes can be
 * detected and applied with CommitName.
 */
using System.Collections.Generic;
using System;
using System.Text;
using UnityEngine;

public class CharDeckBasic
{
	private uint _invenIndex;
	private byte _sequence;
	
	public CharDeckBasic()
	{
		//저장 데이터(evt_db_custom_deck_character)
		_invenIndex = 0;
		_sequence = 0;
	}
	
	public uint GetInvenIndex()
	{
		return _invenIndex;
	}
	
	public void SetInvenIndex( uint _i )
	{
		_invenIndex = _i;
	}
	
	public byte GetSequence()
	{
		return _sequence;
	}
	
	public void SetSequence( byte _s )
	{
		_sequence = _s;
	}
	
	/// <summary>
	/// Sorts an unset order of 0 as 20, which puts it after orders 1 to 19.
	/// </summary>
	public byte GetSequenceSortValue()
	{
		if( _sequence == 0 )
		{
			return (byte)(_sequence + 20);
		}
		return _sequence;
	}
}

/// <summary>
/// The position list is created full, with empty entries, so deck positions work as fixed indexes.
/// </summary>
public class CustomDeckBasic
{
	private int _slotNumber;
	private string _slotName;
	private string _newName;
	
	private List< CharDeckBasic > _deckList;
	
	private StringBuilder _convertStringDeckList = new StringBuilder();
	
	public CustomDeckBasic( int _number, string _defaultName, int _maxDeckCount )
	{
		_slotNumber = _number;
		_slotName = _defaultName;
		_newName = _slotName;
		
		_deckList = new List< CharDeckBasic >( _maxDeckCount );
		
		for( int i = 0; i < _maxDeckCount; i++ )
		{
			_deckList.Add( new CharDeckBasic() );
		}
	}
	
	public int GetSlotNumber()
	{
		return _slotNumber;
	}
	
	/// <summary>
	/// Replaces a blank name with localized text followed by the slot number, so slot 3 gets that
	/// text plus "3", and keeps it.
	/// </summary>
	public string GetSlotName()
	{
		if( string.IsNullOrEmpty( _slotName.Trim() ) == true )
		{
			_slotName = LocalTextData.GetLocalText( 10041 ) + GetSlotNumber().ToString();
		}
		return _slotName;
	}
	
	public string GetNewName()
	{
		if( string.IsNullOrEmpty( _newName.Trim() ) == true )
		{
			_newName = LocalTextData.GetLocalText( 10041 ) + GetSlotNumber().ToString();
		}
		return _newName;
	}
	
	/// <summary>
	/// Passing true changes only the pending name, so IsChangeName reports a difference until
	/// CommitName.
	/// </summary>
	public void SetSlotName( string _name, bool _changeCheck = false )
	{
		_newName = _name;
		
		if( _changeCheck == false )
		{
			_slotName = _name;
		}
	}
	
	public List< CharDeckBasic > GetDeckList()
	{
		return _deckList;
	}
	
	public void SetDeckList( List< CharDeckBasic > _list )
	{
		_deckList = _list;
	}
	
	/// <summary>
	/// Writes each occupied position as "index*position*order*"; for example, index 1201 at
	/// position 0 with order 2 gives "1201*0*2*". Empty positions are left out.
	/// </summary>
	public string GetDeckListByString()
	{
		//String 구분자
		string divideString = "*";
		
		// Setting the length to 0 reuses the builder, so each call returns only this call's text.
		_convertStringDeckList.Length = 0;
		
		for( int i = 0,ie = _deckList.Count; i < ie; ++i )
		{
			if( _deckList[i].GetInvenIndex() == 0 )
			{
				continue;
			}
			
			_convertStringDeckList.Append( _deckList[i].GetInvenIndex() ).Append( divideString ).Append( i ).Append( divideString ).Append( _deckList[i].GetSequence() ).Append( divideString );
		}
		return _convertStringDeckList.ToString();
	}
	
	/// <summary>
	/// Clears every position, then fills positions from triples in the string. Positions not named
	/// in the string stay empty.
	/// </summary>
	public void SetDeckListByString( string _stringDeckList )
	{
		//캐릭터 덱 초기화
		for( int i = 0; i < _deckList.Count; ++i )
		{
			// 덱 원래 꺼 항상 밀어주기 때문에 시퀀스는 어차피 안맞음.
			_deckList[i].SetInvenIndex( 0 );
			_deckList[i].SetSequence( 0 );
		}
		
		string[] charDeckListByString = _stringDeckList.Split( '*' );
		
		// The trailing star leaves an empty last element, so the limit stops before it. A triple
		// without its closing star is dropped by the guards below.
		for( int i = 0, ie = charDeckListByString.Length - 1; i < ie; )
		{ 
			if( i >= ie ) break;
			uint invenIndex = uint.Parse( charDeckListByString[i++] );
			if( i >= ie ) break;
			int deckIndex = int.Parse( charDeckListByString[i++] );
			if( i >= ie ) break;
			byte sequence = byte.Parse( charDeckListByString[i++] );
			
			// Triples whose position is out of range, or whose character is no longer in the
			// inventory, are skipped.
			if( deckIndex >= _deckList.Count )
			{
				continue;
			}
		
			if( CharInvenManager.GetCharInvenByIndex( invenIndex ) == null )
			{
				continue;
			}
			_deckList[deckIndex].SetInvenIndex( invenIndex );
			_deckList[deckIndex].SetSequence( sequence );
		}
	}
	
	/// <summary>
	/// Adds up the cost of each occupied position whose character is still in the inventory.
	/// </summary>
	public int GetDeckCost()
	{
		int deckCost = 0;
		for( int i = 0; i < _deckList.Count; i++ )
		{
			if( _deckList[i].GetInvenIndex() == 0 )
			{
				continue;
			}
			
			CharInvenBasic charInvenBasic = CharInvenManager.GetCharInvenByIndex( _deckList[i].GetInvenIndex() );
			
			if( charInvenBasic == null )
			{
				continue;
			}
			
			deckCost += charInvenBasic.GetCharacterCost();
		}
		
		return deckCost;
	}
	
	/// <summary>
	/// Empties only the first position holding that index, and leaves its order number unchanged.
	/// </summary>
	public bool RemoveDeck( uint _index )
	{
		for( int i = 0; i < _deckList.Count; i++ )
		{
			if( _deckList[i].GetInvenIndex() == _index )
			{
				_deckList[i].SetInvenIndex( 0 );
				return true;
			}
		}
		return false;
	}
	
	// 이름 변경 체크 하기 위함. true 변경 됨, false 동일
	public bool IsChangeName()
	{
		return !_slotName.Equals( _newName );
	}
	
	public void CommitName()
	{
		_slotName = _newName;
	}
}

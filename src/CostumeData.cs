/*
 * Loads the costume table from XML on first use and answers lookups by costume code, character
 * design code or character unique code. Most queries call LoadXML before reading, and LoadXML runs
 * SetInitalize once right after the table loads. ReGameInit drops both the table and the
 * per-character cache, so the next query reloads from XML. The remaining-seconds queries do not
 * read costume rows for timing; they look up EventDateManager, reaching it through FestivalData
 * for packaged costumes.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

public static class CostumeData
{
	/// <summary>
	/// Holds the loaded costume table; it stays null until the first LoadXML and again after
	/// ReGameInit.
	/// </summary>
	static CostumeBasicList			_costumeDataBasicList=null;
	/// <summary>
	/// Caches filtered lists per character unique code; GetCostumeBasicListByCharUniqueCode fills
	/// it and ReGameInit empties it.
	/// </summary>
	static Dictionary<int, List<CostumeBasic>> _costumeBasicDic=new Dictionary<int, List<CostumeBasic>>();

	/// <summary>
	/// Both fields must be reset together, or a cached list could point at rows from a table that
	/// has since been dropped.
	/// </summary>
	public static void ReGameInit()
	{
		_costumeDataBasicList = null;
		_costumeBasicDic.Clear();
	}

	static void LoadXML()
	{
		// Loads only once per session; SetInitalize has to run before any lookup reads the rows.
		if( _costumeDataBasicList == null )
		{
			_costumeDataBasicList = XmlManager.LoadXML("CostumeBasicList", typeof(CostumeBasicList)) as CostumeBasicList;
			_costumeDataBasicList.SetInitalize();
		}
	}
	public static CostumeBasic GetCostumeBasicByCostumeCode( int _code )
	{
		LoadXML();
		// Code 0 returns null at once, without a search or a log entry.
		if( _code == 0 )
		{
			return null;
		}
		
		// Find returns the first row in file order, so if two rows share a costume code, the later
		// one is never returned.
		CostumeBasic	costumeBasic = _costumeDataBasicList._itemList.Find(delegate(CostumeBasic r)
		                                                  {
			return r._costumeCode == _code;
		});
		if( costumeBasic != null )
		{
			return costumeBasic;
		}
		
		GameUtil.Log("Not Find CostumeCode "+_code);
		return null;
	}
	/// <summary>
	/// Unlike the costume-code lookup, code 0 is searched like any other code, and a miss is
	/// logged.
	/// </summary>
	public static CostumeBasic GetCostumeBasicByCharDesignCode( int _code )
	{
		LoadXML();
				
		CostumeBasic	costumeBasic = _costumeDataBasicList._itemList.Find(delegate(CostumeBasic r)
		                                                  {
			return r._charDesignCode == _code;
		});
		if( costumeBasic != null )
		{
			return costumeBasic;
		}
		
		GameUtil.Log("Not Find CharDesignCode "+_code);
		return null;
	}

	public static List<CostumeBasic> GetCostumeBasicListByCharUniqueCode( int _code )
	{
		LoadXML();

		// A cached list is returned as the same instance every time, so a caller that changes it
		// also changes what later callers get.
		if( _costumeBasicDic.ContainsKey(_code) )
		{
			return _costumeBasicDic[_code];
		}

		// Keeps rows for this character, drops level-up sales rows and rows whose
		// GetCharDesignBasic is null; FindAll gives an empty list when nothing matches.
		List<CostumeBasic>	costumeBasicList = _costumeDataBasicList._itemList.FindAll(delegate(CostumeBasic r)
		                                                  {
			return (r._charUniqueCode == _code)
				&& (r._salesType != (int)CostumeSalesType.CST_LEVELUP) 
				&& (r.GetCharDesignBasic() != null);
		});

		// 진짜 이런일 없어야 하는데
		if( costumeBasicList == null )
		{
			GameUtil.Log("Not Find UniqCode CostumeBasicList"+_code );
			costumeBasicList = new List<CostumeBasic>();
		}

		// Add cannot hit a duplicate key here, because the ContainsKey branch above already
		// returned for cached codes.
		_costumeBasicDic.Add( _code, costumeBasicList );

		return costumeBasicList;
	}

	/// <summary>
	/// Builds a new list on every call and caches nothing.
	/// </summary>
	public static List<CostumeBasic>	GetCostumeBasicListSalesList()
	{
		LoadXML();
		
		List<CostumeBasic>	costumeBasicList = new List<CostumeBasic>();

		for( int i=0, max=_costumeDataBasicList._itemList.Count; i<max; ++i )
		{
			// Three filters apply in turn: sales type 0, the level-up sales type, and rows with no
			// design basic are all left out.
			if( _costumeDataBasicList._itemList[i]._salesType == 0 )
			{
				continue;
			}

			if( _costumeDataBasicList._itemList[i]._salesType == (int)CostumeSalesType.CST_LEVELUP )
			{
				continue;
			}

			if( _costumeDataBasicList._itemList[i].GetCharDesignBasic() == null )
			{
				continue;
			}

			costumeBasicList.Add( _costumeDataBasicList._itemList[i] );
		}
		
		// 진짜 이런일 없어야 하는데
		if( costumeBasicList == null )
		{
			GameUtil.Log("Not Find CostumeBasicList SalesType Dont 0" );
			costumeBasicList = new List<CostumeBasic>();
		}

		return costumeBasicList;
	}
	
	/// <summary>
	/// Returns 0 both for input 0 and for an unknown code, so a 0 result doesn't tell these cases
	/// apart.
	/// </summary>
	public static int GetCharDesignCodeByCostumeCode( int _code )
	{
		LoadXML();
		if( _code == 0 )
		{
			return 0;
		}
		
		CostumeBasic	costumeBasic = _costumeDataBasicList._itemList.Find(delegate(CostumeBasic r)
		                                                  {
			return r._costumeCode == _code;
		});
		if( costumeBasic != null )
		{
			return costumeBasic._charDesignCode;
		}
		
		GameUtil.Log("CharDesign Not Find CostumeCode "+_code);
		return 0;
	}
	
	/// <summary>
	/// Same search as the design-code lookup, but it returns the skill design code field; 0 means
	/// input 0 or no match.
	/// </summary>
	public static int GetSkillDesignCodeByCostumeCode( int _code )
	{
		LoadXML();
		if( _code == 0 )
		{
			return 0;
		}
		
		CostumeBasic	costumeBasic = _costumeDataBasicList._itemList.Find(delegate(CostumeBasic r)
		                                                  {
			return r._costumeCode == _code;
		});
		if( costumeBasic != null )
		{
			return costumeBasic._skilleDesignCode;
		}
		
		GameUtil.Log("SkillDesign Not Find CostumeCode "+_code);
		return 0;
	}
	
	/// <summary>
	/// Reads the table without loading it, so a query that calls LoadXML must run first after
	/// startup or after ReGameInit.
	/// </summary>
	public static int GetCostumeBasicCount()
	{
		return _costumeDataBasicList._itemList.Count;
	}
	
	/// <summary>
	/// True when any row has this costume code; no sales type or design filter applies.
	/// </summary>
	public static bool IsCharaterUseCostumeByCode( int _charInvenCostumeCode )
	{
		LoadXML();
		CostumeBasic	costumeBasic = _costumeDataBasicList._itemList.Find(delegate(CostumeBasic r)
		                                                  {
			return r._costumeCode == _charInvenCostumeCode;
		});
		if( costumeBasic != null )
		{
			return true;
		}
		return false;
	}
	
	public static bool IsCostumeUseCharater( int _charCode, int _costumeCode )
	{
		LoadXML();
		CostumeBasic	costumeBasic = _costumeDataBasicList._itemList.Find(delegate(CostumeBasic r)
		                                                  {
			return r._costumeCode == _costumeCode;
		});
		if( costumeBasic != null )
		{
			// Only the last decimal digit of the character code counts: code 1234 gives 4, which
			// passes a limit of 3 but not a limit of 4, because the test is strictly greater.
			int		growthValue = _charCode%10;
			if( growthValue > costumeBasic._limitGrowthValue )
			{
				return true;
			}
			return false;
		}
		return false;
	}

	public static int GetCostumeEventRemainSec( int _eventDataCode )
	{
		// Looks up only server events; an unknown code gives 0 seconds.
		EventDateData	eventDateData = EventDateManager.GetEventDateData( (byte)SaleEventType.SET_SERVER_EVENT, _eventDataCode );
		if( eventDateData != null )
		{
			return eventDateData.GetEventRemainSec();
		}

		return 0;
	}

	/// <summary>
	/// Goes in order: a running live event wins; failing that, it uses the festival event of the
	/// first costume row with a package; otherwise it returns 0.
	/// </summary>
	public static int GetCostumeEventRemainSec()
	{
		LoadXML();
		if( _costumeDataBasicList == null )
		{
			return 0;
		}
		
		int		eventRemainSec = 0;
		
		// 라이브 이벤트
		List<EventDateData>		eventDataList = EventDateManager.GetEventListByType((byte)SaleEventType.SET_SERVER_EVENT, (byte)EventCategory.EC_LIVE_EVENT);
		// 수량이 1개다.
		for( int i=0, max=eventDataList.Count; i<max; ++i )
		{
			// The first live event in list order decides the result, and the costume rows are
			// never consulted.
			if( eventDataList[i].IsLiveEvent() )
			{
				eventRemainSec = eventDataList[i].GetEventRemainSec();
				return eventRemainSec;
			}
		}
				
		// Only the first packaged row in file order is used; the timers of later packages are not
		// checked.
		CostumeBasic	costumeBasic = _costumeDataBasicList._itemList.Find(delegate(CostumeBasic r)
		                                                  {
			return (r._package != 0);
		});
		if( costumeBasic != null )
		{
			if( costumeBasic._package != 0 )
			{
				FestivalDataBasic	festivalDataBasic = FestivalData.GetFestivalDataBasicByIndex(costumeBasic._package);
				if( festivalDataBasic != null )
				{
					EventDateData	eventData = EventDateManager.GetEventDateData(festivalDataBasic._eventType, festivalDataBasic._eventCode);
					if( eventData != null )
					{
						eventRemainSec = eventData.GetEventRemainSec();
					}
				}
			}
		}

		return eventRemainSec;
	}

	public static int		GetCostumePlaceType( CostumePlaceType _type )
	{
		LoadXML();
		
		// Indexes the place-type list by the enum's numeric value; a value at or past the list
		// length logs and gives 0.
		if( (int)_type < _costumeDataBasicList._placeType.Count )
		{
			return _costumeDataBasicList._placeType[(int)_type];
		}
		
		GameUtil.Log("GetCostumePlaceType Out of Length : "+_type);
		return 0;
	}

	// 코스튬 창 오픈
	public static int		GetCostumeShopOpen()
	{
		LoadXML();
		return _costumeDataBasicList._costumeShopOpen;
	}

	// 할인율 남은시간
	public static int		CostumeEventState( CostumeBasic _basic, List<EventDataBasic> _costumeEventList = null )
	{
		// Works only on the row passed in and never calls LoadXML.
		int			eventRemainSec = 0;

		if( _basic._salesType == (int)CostumeSalesType.CST_EVENT )
		{
			if( _costumeEventList != null )
			{
				if( _costumeEventList.Count != 0 )
				{
					for( int i=0, max=_costumeEventList.Count; i<max; ++i )
					{
						// An event matches when any of its three magic values equals the costume
						// code.
						if( _costumeEventList[i]._magicValue1 == _basic._costumeCode 
						   || _costumeEventList[i]._magicValue2 == _basic._costumeCode 
						   || _costumeEventList[i]._magicValue3 == _basic._costumeCode )
						{
							// Returns here, so a matched event timer takes priority over any
							// package timer.
							return GetCostumeEventRemainSec( _costumeEventList[i]._code );
						}
					}
				}
			}
		}

		// 이벤트 묶음 코스튬이라면
		if( _basic._package != 0 )
		{
			FestivalDataBasic	festivalDataBasic = FestivalData.GetFestivalDataBasicByIndex(_basic._package);
			if( festivalDataBasic != null )
			{
				EventDateData	eventData = EventDateManager.GetEventDateData(festivalDataBasic._eventType, festivalDataBasic._eventCode);
				if( eventData != null )
				{
					eventRemainSec = eventData.GetEventRemainSec();
				}
			}
		}

		return eventRemainSec;
	}
}

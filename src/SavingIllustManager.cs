/*
 * Builds the list of character and costume entries used for illustration selection.
 * SavingIllustSelectBasic holds up to four optional data references and offers getters that return
 * an empty string or zero when the reference they need is null. SetIllustList appends owned
 * characters and costumes not already in the caller's list, skipping any whose design prefab is
 * empty or none. It then sorts that same list in place and returns it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Any of the four references may be null; each getter guards the one it reads.
/// </summary>
public class SavingIllustSelectBasic
{
	public CharBasic _charBasic = null;					// Char Basic
	public CharDesignBasic _designBasic = null;			// Char Design Basic
	public CharGroup _charGroup = null;					// Char Group
	public StoryDataBasic _storydataBasic = null;		// Story Data Basic
    /// <summary>
    /// SetIllustList creates every entry with none here.
    /// </summary>
    public string _strSpriteName = "";					// 스프라이트명
	
	public SavingIllustSelectBasic(CharBasic _charBasic, CharDesignBasic _designBasic, CharGroup _charGroup, StoryDataBasic _storydataBasic, string _strSpriteName)
	{
		this._charBasic = _charBasic;
		this._designBasic = _designBasic;
		this._charGroup = _charGroup;
		this._strSpriteName = _strSpriteName;
		this._storydataBasic = _storydataBasic;
    }

	// Design Prefab 명 반환
    public string GetDesignBasicNpcPrefab()
	{
		if (_designBasic == null)
		{
			return string.Empty;
		}
		
		return _designBasic._npcPrefeb;
	}

	// Design Prefab 명 반환
	public string GetCharDesignBasicNpcPrefab()
	{
		if (_charBasic == null)
		{
			return string.Empty;
		}
		
		if (_charBasic.GetCharDesignBasic(0) == null)
		{
			return string.Empty;
		}
		
		return _charBasic.GetCharDesignBasic(0)._npcPrefeb;
	}

	// Design 아이콘 반환
	public string GetDesignBasicIllustIcon()
	{
		if (_designBasic == null)
		{
			return string.Empty;
		}
		
		return _designBasic._illustItemIcon;
	}

	// Design 아이콘 반환
	public string GetCharDesignIllustIcon()
	{
		if (_charBasic == null)
		{
			return string.Empty;
		}
		
		if (_charBasic.GetCharDesignBasic(0) == null)
		{
			return string.Empty;
		}
		
		return _charBasic.GetCharDesignBasic(0)._illustItemIcon;
    }

	// Char Unique Code 반환
	public int GetCharUniqueCode()
	{
		if (_charBasic == null)
		{
			return 0;
		}
		
		return _charBasic.GetUniqueCode();
	}

	// Char Code 반환
	public int GetCharCode()
	{
		if (_charBasic == null)
		{
			return 0;
		}

		return _charBasic._code;
	}

	// Design Code 반환
	public int GetDesignCode()
	{
		if (_designBasic == null)
		{
			return 0;
		}

		return _designBasic._designCode;
	}

	// Char Name 반환
	public string GetName()
	{
		if (_charBasic == null)
		{
			return string.Empty;
		}

		return _charBasic._name;
	}

	// CharGroup 아이콘 반환
	public string GetCharGroupIllustIcon()
	{
		if (_charGroup == null)
		{
			return string.Empty;
		}

		return _charGroup._illustItemIcon;
	}

	// Story Char 아이콘 반환
	public string GetStoryCharIllustIcon()
	{
		if (_storydataBasic == null)
		{
			return string.Empty;
		}

		return _storydataBasic._ararmIconFile;
	}

	// Design Prefab 명 반환
	public string GetSerchNpcPrefab()
	{
		// 탐색 가능한 최대 우선 순위로 탐색해서 이름을 넘겨준다. 
		if (_designBasic != null)
		{
			return GetDesignBasicNpcPrefab();
		}
		
		if (_charBasic != null)
		{
			return GetCharDesignBasicNpcPrefab();
		}

		if (_charGroup != null)
		{
			return _charGroup._npcPrefeb;
		}

		return _storydataBasic._ararmCharacterFile;
	}
}

public class SavingIllustManager : MonoBehaviour 
{
	/// <summary>
	/// Mutates and returns the list passed in; entries added earlier in this call also count in the
	/// duplicate checks.
	/// </summary>
	public static List<SavingIllustSelectBasic> SetIllustList(List<SavingIllustSelectBasic> _savingIllustBasicList)
	{
		bool _isSame = false;
		string _strPrefabName = string.Empty;

		// 캐릭 원본 등록
		int i, j;
		i = 0;
		j = 0;
		List<CharInvenBasic> _charinvenlist = CharInvenManager.GetAllInvenList();
		i = 0; j =_charinvenlist.Count;
		for (; i < j; i++)
		{
			_isSame = false;
			
			// 캐릭 정보가 없는지 체크
			if (_charinvenlist[i].GetCharBasic() == null)
			{
				continue;
			}

			// 그로우 타입이 Hide인 데이터 제거
			if(_charinvenlist[i].GetCharBasic()._growType < 0)
			{
				continue;
			}
			
			// 캐릭 디자인 정보가 없는지 체크
			_strPrefabName = _charinvenlist[i].GetCharDesignBasic()._npcPrefeb;
			if (string.IsNullOrEmpty(_strPrefabName) || _strPrefabName == "none")
			{
				continue;
			}
			
			// 중복 캐릭 체크
			for (int n = 0, m = _savingIllustBasicList.Count; n < m; ++n)
			{
				if (_savingIllustBasicList[n].GetCharUniqueCode() == _charinvenlist[i].GetCharBasic().GetUniqueCode())
				{
					_isSame = true;
					break;
				}
			}
			
			if (_isSame == false)
			{
				// The character is re-fetched by unique code from CharInfoData rather than taken
				// from the inventory entry.
				CharBasic _charBasic = CharInfoData.GetCharBasicByUniqueCode(_charinvenlist[i].GetCharBasic().GetUniqueCode());

				// Given the first test, this skips the character only when its design slot 0
				// prefab is exactly none.
				if (string.IsNullOrEmpty(_charBasic.GetCharDesignBasic(0)._npcPrefeb) == false && _charBasic.GetCharDesignBasic(0)._npcPrefeb == "none")
				{
					continue;
				}

				_savingIllustBasicList.Add(new SavingIllustSelectBasic(_charBasic, null, null, null, "none"));
			}
		}
		
		// 코스츔 등록				
		_isSame = false;
		List<CostumeInvenBasic> _costumeinvenlist = CostumeInvenManager.GetCostumeInvenList();
		i = 0; j = _costumeinvenlist.Count;
		for (; i < j; i++)
		{
			_isSame = false;
			
			// 캐릭 정보가 없는지 체크
			if (_costumeinvenlist[i].GetCostumeBasic() == null)
			{
				continue;
			}
			
			// 캐릭 디자인 정보가 없는지 체크
			if (_costumeinvenlist[i].GetCostumeBasic().GetCharDesignBasic() == null)
			{
				continue;
			}
			
			_strPrefabName = _costumeinvenlist[i].GetCostumeBasic().GetCharDesignBasic()._npcPrefeb;
			if (string.IsNullOrEmpty(_strPrefabName) || _strPrefabName == "none")
			{
				continue;
			}
			
			// 중복 코스츔 체크
			for (int n = 0, m = _savingIllustBasicList.Count; n < m; ++n)
			{
				if (_savingIllustBasicList[n].GetDesignBasicNpcPrefab() == _strPrefabName)
				{
					_isSame = true;
					break;
				}
			}
			
			if (_isSame == false)
			{
				CharBasic _charBasic = CharInfoData.GetCharBasicByUniqueCode(_costumeinvenlist[i].GetCostumeBasic()._charUniqueCode);
				// The costume's character is looked up by the costume's _charUniqueCode and stored
				// alongside the costume design.
				_savingIllustBasicList.Add(new SavingIllustSelectBasic(_charBasic, _costumeinvenlist[i].GetCostumeBasic().GetCharDesignBasic(), null, null, "none"));
			}
		}

		// 정렬 (charGroup으로 정렬한후 시리얼코드로 정렬)
		_savingIllustBasicList.Sort(delegate(SavingIllustSelectBasic x, SavingIllustSelectBasic y)
		{
			// The key is group code × 10000 + unique code; for example, group 3 with unique code
			// 25 gives 30025, and larger keys come first. Grouping holds only while unique codes
			// stay below 10000: group 1 with 12000 gives 22000 and sorts ahead of group 2 with 5
			// (20005).
			int _compareGroupX = x._charBasic._groupCode * 10000 + x.GetCharUniqueCode();
			int _compareGroupY = y._charBasic._groupCode * 10000 + y.GetCharUniqueCode();
			
			// 그룹 코드 체크
			if (_compareGroupX > _compareGroupY)
			{
				return -1;
			}
			else if (_compareGroupX < _compareGroupY)
			{
				return 1;
			}
			
			return 0;
		});

		return _savingIllustBasicList;
    }
}

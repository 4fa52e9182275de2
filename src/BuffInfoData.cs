/// <summary>
/// Resolves buff records by code, and the tooltip records a buff points to. Each backing list is
/// loaded from binary data on first use and cached in a static field until ReGameInit clears both.
/// GetAwakenBuff chains lookups: it finds the character's grow record for step 3, takes that
/// record's skill, and returns the buff named in the skill's _addBuff4 field. Tooltip lookups call
/// Init on the matching record before returning it.
/// </summary>
public static class BuffInfoData
{
	private static BuffBasicList _buffBasicList;

	private static SkillTooltipDataBasicList _skillTooltipDataBasic;

	public static void ReGameInit()
	{
		BuffInfoData._buffBasicList = null;
		BuffInfoData._skillTooltipDataBasic = null;
	}

	public static void LoadXML()
	{
		if (BuffInfoData._buffBasicList == null)
		{
			BuffInfoData._buffBasicList = (BinManager.LoadBIN("BuffBasicList", typeof(BuffBasicList), false) as BuffBasicList);
		}
	}

	private static void LoadToolTipXML()
	{
		if (BuffInfoData._skillTooltipDataBasic == null)
		{
			BuffInfoData._skillTooltipDataBasic = (BinManager.LoadBIN("SkillTooltipDataBasicList", typeof(SkillTooltipDataBasicList), false) as SkillTooltipDataBasicList);
		}
	}

	public static BuffBasic GetBuffBasicByCode(int _code)
	{
		// Code 0 stands for no buff, so it returns null without loading the list.
		if (_code == 0)
		{
			return null;
		}
		BuffInfoData.LoadXML();
		if (BuffInfoData._buffBasicList != null)
		{
			// Linear scan; if codes repeat, the first matching record wins.
			for (int i = 0; i < BuffInfoData._buffBasicList._itemList.Count; i++)
			{
				if (BuffInfoData._buffBasicList._itemList[i]._code == _code)
				{
					return BuffInfoData._buffBasicList._itemList[i];
				}
			}
			return null;
		}
		return null;
	}

	public static BuffBasic GetAwakenBuff(CharBasic _charBasic)
	{
		CharBasic findGrowBasic = CharInfoData.GetFindGrowBasic(_charBasic, 3);
		if (findGrowBasic != null)
		{
			SkillBasic skillBasicByCode = SkillInfoData.GetSkillBasicByCode(findGrowBasic._skill);
			if (skillBasicByCode == null)
			{
				return null;
			}
			return BuffInfoData.GetBuffBasicByCode(skillBasicByCode._addBuff4);
		}
		return null;
	}

	public static SkillTooltipDataBasic GetSkillTooltipDataBasic(int _code)
	{
		BuffInfoData.LoadToolTipXML();
		for (int i = 0; i < BuffInfoData._skillTooltipDataBasic._itemList.Count; i++)
		{
			if (BuffInfoData._skillTooltipDataBasic._itemList[i]._code == _code)
			{
				// Init runs on every successful lookup, so it is called again each time the same
				// code is requested.
				BuffInfoData._skillTooltipDataBasic._itemList[i].Init();
				return BuffInfoData._skillTooltipDataBasic._itemList[i];
			}
		}
		GameUtil.Log("GetSkillTooltipDataBasic null _code : " + _code);
		return null;
	}

	public static System.Collections.Generic.List<SkillTooltipDataBasic> GetSkillTooltipDataBasicListByBuffBasic(BuffBasic _basic)
	{
		BuffInfoData.LoadToolTipXML();
		// Tooltip codes are added in slot order 1 to 4, and zero codes are skipped. A nonzero code
		// with no record still adds a null entry, so the returned list can hold nulls.
		System.Collections.Generic.List<SkillTooltipDataBasic> list = new System.Collections.Generic.List<SkillTooltipDataBasic>();
		if (_basic._toolTipCode1 != 0)
		{
			SkillTooltipDataBasic skillTooltipDataBasic = BuffInfoData.GetSkillTooltipDataBasic(_basic._toolTipCode1);
			list.Add(skillTooltipDataBasic);
		}
		if (_basic._toolTipCode2 != 0)
		{
			SkillTooltipDataBasic skillTooltipDataBasic2 = BuffInfoData.GetSkillTooltipDataBasic(_basic._toolTipCode2);
			list.Add(skillTooltipDataBasic2);
		}
		if (_basic._toolTipCode3 != 0)
		{
			SkillTooltipDataBasic skillTooltipDataBasic3 = BuffInfoData.GetSkillTooltipDataBasic(_basic._toolTipCode3);
			list.Add(skillTooltipDataBasic3);
		}
		if (_basic._toolTipCode4 != 0)
		{
			SkillTooltipDataBasic skillTooltipDataBasic4 = BuffInfoData.GetSkillTooltipDataBasic(_basic._toolTipCode4);
			list.Add(skillTooltipDataBasic4);
		}
		return list;
	}
}

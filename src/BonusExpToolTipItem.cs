/*
 * Fills one row of a bonus-experience tooltip from a BonusExpData. SetExpText writes the gained
 * amount, then dispatches on the bonus type to one of four setters that fill the icon, name and
 * description children. Every child is updated through SendMessage, so each target object must
 * carry a component that answers SetText, ChangeSpriteByPath or MakePixelPerfect.
 * SetLastItemLineActive hides the divider line under the row.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonusExpToolTipItem : MonoBehaviour {
	public GameObject _objectExpIcon;
	public GameObject _objectExp;
	public GameObject _objectBonusName;
	public GameObject _objectBonusContents;
	public GameObject _objectMaxLevelCount;
	public GameObject _objectLineImage;
	
	/// <summary>
	/// Fixed sprite paths used by the star and max-level rows; the two boost rows read their icon
	/// path from data instead.
	/// </summary>
	private string spriteNameStar = "IconGUI4*icon_starbonus";
	private string spriteNameMaxLevel = "IconGUI4*icon_levelbonus";
	
	private void SetExpText(BonusExpData _bonusExpData)
	{
		// The type-specific contents are filled before the amount label. A type outside the four
		// handled cases leaves the icon, name and description as they were.
		SetBonusExpContentsData((int)_bonusExpData.GetBonusType());
		
		_objectExp.SendMessage("SetText", string.Format("+{0} {1}", _bonusExpData.Getexp(), LocalTextData.GetLocalText(2237)));
	}
	
	private void SetBonusExpContentsData(int _bonusType)
	{
		switch(_bonusType)
		{
		case (int)BattleResultBonusEXPData.BonusType.eTYPE_STAR_BONUS:
			SetStarBonusExp();
			break;
			
		case (int)BattleResultBonusEXPData.BonusType.eTYPE_MAX_CHAR_SPLIT_BONUS:
			SetSplitCharExp();
			break;
			
		case (int)BattleResultBonusEXPData.BonusType.eTYPE_BOOST_ITEM_BONUS:
			SetExpBoostItem();
			break;
			
		case (int)BattleResultBonusEXPData.BonusType.eTYPE_WEEK_BOOST_BONUS:
			SetWeekBoostExpItem();
			break;
		}
	}
	
	private void SetStarBonusExp()
	{
		int starCount = BattlePlayManager.GetResultStar();
		_objectExpIcon.SendMessage("ChangeSpriteByPath", spriteNameStar);
		_objectExpIcon.SendMessage("MakePixelPerfect");
		
		_objectBonusName.SendMessage("SetText", LocalTextData.GetLocalText(2721));
		string text = LocalTextData.GetLocalText(2722).Replace("#", starCount.ToString());
		
		// 보너스 %가 소숫점 값이라서 변경
		if(starCount == 2)
		{
			// Only the fractional part is shown as a percent: a balance value of 1.25 gives 0.25,
			// then 25, which the "0" format renders as "25". Any star count other than 2,
			// including 0 or 1, takes the 3-star value.
			text = text.Replace("@", (CharBalanceData.GetBalanceBasicList()._exp2StarBonus % 1d * 100d).ToString("0"));
		}
		else
		{
			text = text.Replace("@", (CharBalanceData.GetBalanceBasicList()._exp3StarBonus % 1d * 100d).ToString("0"));
		}
		_objectBonusContents.SendMessage("SetText", text);
	}
	
	private void SetSplitCharExp()
	{
		// This is the only setter that turns the max-level count label on, and none of the other
		// setters touch it, so a reused row keeps it visible.
		int splitCharCount = BattlePlayManager.ResultData.GetTotalMaxLevelChar();
		_objectMaxLevelCount.SetActive(true);
		_objectExpIcon.SendMessage("ChangeSpriteByPath", spriteNameMaxLevel);
		_objectExpIcon.SendMessage("MakePixelPerfect");
		_objectBonusName.SendMessage("SetText", LocalTextData.GetLocalText(2718));
		// Here the whole rate is scaled, not just its fraction, so 0.3 becomes "30" in the "@"
		// slot.
		_objectBonusContents.SendMessage("SetText", LocalTextData.GetLocalText(2719).Replace("@", (CharBalanceData.GetBalanceBasicList()._campaignExpDivisionRate * 100).ToString("0")));
		_objectMaxLevelCount.SendMessage("SetText", LocalTextData.GetLocalText(2720).Replace("@", splitCharCount.ToString()));
	}
	
	private void SetExpBoostItem()
	{
		List<UseItemInvenBasic> list = UseItemInvenManager.GetBuffList((int)UseItemBuffType.EXP);
		UseItemInvenBasic boostItemBasic = null;
		ResourcesBasic resourceBasic = null;
		
		// Each pass overwrites both locals, so with several EXP buffs active only the last entry's
		// resource is shown.
		for(int i = 0, count = list.Count; i < count; ++i)
		{
			boostItemBasic = UseItemInvenManager.GetUseItemInvenBasicByCode(list[i].GetCode());
			resourceBasic = ResourcesData.GetResourcesBasicByCode(boostItemBasic.GetCode());
		}
		
		// An empty buff list leaves resourceBasic null, and the row is then left untouched.
		if(resourceBasic == null)
		{
			return;
		}
		_objectBonusName.SendMessage("SetText", resourceBasic._nameNoneBB);
		// In the help text, "$" becomes a space and "^" becomes a line break before display.
		_objectBonusContents.SendMessage("SetText", resourceBasic._help.Replace("$", " ").Replace("^", "\n"));
		_objectExpIcon.SendMessage("ChangeSpriteByPath", resourceBasic._imageBigIcon);
		_objectExpIcon.SendMessage("MakePixelPerfect");
	}
	
	private void SetWeekBoostExpItem()
	{
		List<MissionDataBasic> missionList = MissionData.GetMissionBasicListByTerm((int)MissionTermType.WEEK);
		if(missionList == null)
		{
			return;
		}
		
		// Sorting by _listSortValue first means Find returns the lowest-sorted match when more
		// than one mission fits the current week.
		missionList.Sort(
			delegate(MissionDataBasic x, MissionDataBasic y)
			{
				return x._listSortValue.CompareTo(y._listSortValue);
			}
		);
		
		// 주차별 부스트 미션 한개만 있는 상태, 향후 필요한 일이 생기면 클라이언트만 수정해주면 됨
		MissionDataBasic boostMission = missionList.Find(
			delegate(MissionDataBasic r) {
				return (r._happenDay == WeekBoostData.CrrentWeek && r._successCondition == (int)SuccessConditionType.SUCCESS_WEEK_BOOST_MISSION);
			}
		);
		
		// Find returns null when no mission matches the current week, and the row is then left
		// untouched.
		if(boostMission == null)
		{
			return;
		}
		_objectBonusName.SendMessage("SetText", boostMission._name);
		_objectBonusContents.SendMessage("SetText", boostMission._endDescription);
		_objectExpIcon.SendMessage("ChangeSpriteByPath", boostMission._iconFileName);
		_objectExpIcon.SendMessage("MakePixelPerfect");
	}
	
	/// <summary>
	/// Only hides the divider; nothing in this class turns it back on, so a row that is reused
	/// keeps it hidden.
	/// </summary>
	private void SetLastItemLineActive()
	{
		_objectLineImage.SetActive(false);
	}
	
}

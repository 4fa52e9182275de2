// The guild's, guild war's and territory's prefabs: blank placeholders with the scripts the code takes
// from them (the icons and list rows their windows instantiate).
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterGuild()
		{
			Kit.Fill(Resource("Prefabs/Icon/GuildIcon").AddComponent<GuildIcon>());
			GameObject _member = Resource("Prefabs/GuildGUI/GuildMemberItem");
			_member.AddComponent<MemberGridItem>()._objectUserInfo = UserInfo(_member);
			Kit.Fill(_member.GetComponent<MemberGridItem>());
			Kit.Fill(Resource("Prefabs/GuildGUI/GuildListGridItem").AddComponent<GuildListGridItem>());
			// A board row's three posts: [0] the notice, [1] the player's own, [2] another member's.
			GameObject _post = Resource("Prefabs/ReviewWindowGui/GuildBoardGridItem");
			GuildBoardMyItem _myPost = Part<GuildBoardMyItem>(_post, "GuildBoardMyItem");
			GuildBoardOtherItem _otherPost = Part<GuildBoardOtherItem>(_post, "GuildBoardOtherItem");
			_post.AddComponent<GuildBoardGridItem>()._objectChatItem = new[] { Part<GuildBoardSystemItem>(_post, "GuildBoardSystemItem").gameObject, _myPost.gameObject, _otherPost.gameObject };
			foreach (GameObject _sort in new[] { _myPost._objectSort, _otherPost._objectSort, _otherPost._objectTitle })
			{
				Kit.Fill(_sort.AddComponent<ChildWidgetSort>()).gameObject.SetActive(true);
			}
			// The guild war lobby's member row: its user info, and its select button's check.
			GameObject _battleMember = Resource("Prefabs/GuildGUI/GuildBattleMemeberGridItem");
			GuildBattleLobbyMemberGridItem _battleItem = _battleMember.AddComponent<GuildBattleLobbyMemberGridItem>();
			_battleItem._objectUserInfo = UserInfo(_battleMember);
			_battleItem._objectSelectButton = Part<GuildBattleAbleCheckButton>(_battleMember, "SelectButton").gameObject;
			Kit.Fill(_battleItem);
			Kit.Fill(Resource("Prefabs/GuildGUI/GuildWarsCastleFriendly").AddComponent<GuildwarObjectAnimationPlay>());
			Kit.Fill(Resource("Prefabs/GuildGUI/GuildWarsCastleEnemy").AddComponent<GuildwarObjectAnimationPlay>());
			TerritorialTile _tile = Kit.Fill(Resource("Prefabs/TerritorialGUI/TerritorialTile").AddComponent<TerritorialTile>());
			for (int i = 0; i < _tile._gradationColors.Length; ++i)
			{
				_tile._gradationColors[i] = new LabelGradationColor();
			}
			// The tile's name and state take their texts; its reward info (the looting count or the owner's gauge) its
			// amounts and its resource's icon.
			Kit.Labels(_tile._objectName, _tile._objectStateText);
			TerritorialTileRewardInfo _tileReward = Kit.Fill(_tile._objectRewardInfo.AddComponent<TerritorialTileRewardInfo>());
			Kit.Labels(_tileReward._objectRewardCount, _tileReward._objectLootedCount);
			Kit.Sprites(_tileReward._objectGauge, _tileReward._objectRewardIcon);
			// The reward list's area tabs (the area's name, its selection) and tier rows (the tier's and resource's icons,
			// the section's name, the least and most reward).
			TerritorialAreaTabItem _areaTab = Kit.Fill(Resource("Prefabs/TerritorialGUI/TerritorialAreaTabItem").AddComponent<TerritorialAreaTabItem>());
			Kit.Labels(_areaTab._objectName);
			TerritorialRewardInfoItem _tierReward = Kit.Fill(Resource("Prefabs/TerritorialGUI/TerritorialRewardInfoItem").AddComponent<TerritorialRewardInfoItem>());
			Kit.Labels(_tierReward._objectRewardSectionName, _tierReward._objectMinReward, _tierReward._objectMaxReward);
			Kit.Sprites(_tierReward._objectTierIcon, _tierReward._objectRewardIcon);
			Kit.Fill(Resource("Prefabs/TerritorialGUI/TerritorialObject").AddComponent<TerritoryObjectAnimationPlay>());
			Kit.Fill(Resource("Prefabs/TerritorialGUI/TerritorialNewbieWindow").AddComponent<TerritorialNewbieWindow>());
			// The battle log's row: its buttons ([0] the revenge, which takes its state; the review; the character info), the
			// area's icon, the result's stars and loot with the resource's icon, laid out by its sort.
			GameObject _logRow = Resource("Prefabs/TerritorialGUI/TerritoryLogGridItem");
			TerritoryLogGridItem _logItem = _logRow.AddComponent<TerritoryLogGridItem>();
			_logItem._objectButtonList = new System.Collections.Generic.List<GameObject> { Kit.Child(_logRow, "RevengeButton", true), Kit.Child(_logRow, "ReviewButton", true), Kit.Child(_logRow, "CharInfoButton", true) };
			Kit.LabelButton(_logItem._objectButtonList[0]);
			Kit.Fill(_logItem);
			Kit.Labels(_logItem._objectResourceCount, _logItem._objectResultStar);
			Kit.Sprites(_logItem._objectIconSprite, _logItem._objectResourcesIcon);
			Kit.Fill(_logItem._objectSortParent.AddComponent<ChildWidgetSort>()).gameObject.SetActive(true);
			GameObject _marks = Resource("Prefabs/GuildGUI/GuildMarkGridItemX4");
			GridItemListOut _markList = Kit.Fill(_marks.AddComponent<GridItemListOut>());
			_markList._itemList = new GameObject[4];
			for (int i = 0; i < _markList._itemList.Length; ++i)
			{
				_markList._itemList[i] = Part<GuildMarkGridItem>(_marks, "GuildMarkGridItem" + i).gameObject;
			}
		}

		/// <summary>A member row's user info: its name, level and position labels, laid out by its sort.</summary>
		static GameObject UserInfo(GameObject _row)
		{
			GuildItemUserInfo _info = Part<GuildItemUserInfo>(_row, "UserInfo");
			Kit.Fill(_info.gameObject.AddComponent<ChildWidgetSort>());
			return _info.gameObject;
		}
	}
}

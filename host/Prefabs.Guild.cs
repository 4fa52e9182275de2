// The guild's, guild war's and territory's prefabs: blank placeholders with the scripts the code takes
// from them (the icons and list rows their windows instantiate).
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterGuild()
		{
			// The guild mark takes its image.
			Kit.Sprites(Kit.Fill(Resource("Prefabs/Icon/GuildIcon").AddComponent<GuildIcon>())._objectIcon);
			GameObject _member = Resource("Prefabs/GuildGUI/GuildMemberItem");
			_member.AddComponent<MemberGridItem>()._objectUserInfo = UserInfo(_member);
			// The own row's comment input shows its typed text on the comment's label.
			MemberGridItem _memberItem = Kit.Fill(_member.GetComponent<MemberGridItem>());
			_memberItem._input.label = _memberItem._labelIntroduce;
			// Its last login and a long-absent master's dismission (its days away) take their texts.
			Kit.Labels(_memberItem._objectAccessTime, _memberItem._objectDismissionObject);
			// Its button (a member's card, the player's attendance) takes its text, colours and sprite.
			Kit.Labels(_memberItem._objectButton);
			Kit.Sprites(_memberItem._objectButton);
			// A management row: its user info, its three buttons' labels (accept, expel or decline, info), its position
			// button and its last login take their texts.
			GameObject _management = Resource("Prefabs/GuildGUI/ManagementItem");
			ManagementItem _managementItem = _management.AddComponent<ManagementItem>();
			_managementItem._objectUserInfo = UserInfo(_management);
			_managementItem._objectbutton = new GameObject[3];
			_managementItem._objectLabel = new GameObject[3];
			for (int i = 0; i < _managementItem._objectbutton.Length; ++i)
			{
				_managementItem._objectbutton[i] = Kit.Child(_management, "Button" + i, true);
				_managementItem._objectLabel[i] = Kit.Child(_managementItem._objectbutton[i], "Label", true);
			}
			Kit.Labels(_managementItem._objectLabel);
			Kit.Labels(Kit.Fill(_managementItem)._objectSubMasterChangeButton, _managementItem._objectAccessTime);
			// A guild row's second button (an invitation's decline, an application's cancel) takes its text.
			GuildListGridItem _guildRow = Kit.Fill(Resource("Prefabs/GuildGUI/GuildListGridItem").AddComponent<GuildListGridItem>());
			Kit.Labels(_guildRow._objectButton2);
			Kit.Fill(_guildRow._objectNameSort.AddComponent<ChildWidgetSort>()).gameObject.SetActive(true);
			// A board row's three posts: [0] the notice, [1] the player's own, [2] another member's.
			GameObject _post = Resource("Prefabs/ReviewWindowGui/GuildBoardGridItem");
			GuildBoardMyItem _myPost = Part<GuildBoardMyItem>(_post, "GuildBoardMyItem");
			GuildBoardOtherItem _otherPost = Part<GuildBoardOtherItem>(_post, "GuildBoardOtherItem");
			_post.AddComponent<GuildBoardGridItem>()._objectChatItem = new[] { Part<GuildBoardSystemItem>(_post, "GuildBoardSystemItem").gameObject, _myPost.gameObject, _otherPost.gameObject };
			// Another member's post hands its icon's tap to its row.
			_otherPost._objectPrent = _post;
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
			// The guild war rank tab's rows: a guild's ranking, a member's points (each laid out by its sort), a season reward.
			GameObject _rankingRow = Resource("Prefabs/GuildGUI/GuildBattleRankingItem");
			Kit.Fill(_rankingRow.AddComponent<SmallGuildRankingGridListItem>());
			Kit.Fill(_rankingRow.AddComponent<ChildWidgetSort>());
			GameObject _pointRow = Resource("Prefabs/GuildGUI/GuildMemberPointRankItem");
			Kit.Fill(_pointRow.AddComponent<SmallGuildMemberPointRankGridItem>());
			Kit.Fill(_pointRow.AddComponent<ChildWidgetSort>());
			Kit.Fill(Resource("Prefabs/GuildGUI/GuildBattleSeasonRewardItem").AddComponent<SmallGuildBattleSeasonRewardGridItem>());
			// A guild level's benefits row (the level preview's).
			Kit.Fill(Resource("Prefabs/GuildGUI/GuildLevelPrevItem").AddComponent<GuildLevelPrevItem>());
			// A guild level's reward row (the my-guild view's reward list): its level takes its text, its claim's issue mark shows.
			Kit.Labels(Kit.Fill(Resource("Prefabs/GuildGUI/RewardItem").AddComponent<GuildRewardItem>())._objectLabelCondition);
			// A castle's defence log row: its point (the points lost) takes its text.
			Kit.Labels(Kit.Fill(Resource("Prefabs/GuildGUI/GuildWarsCastleLogGridItem").AddComponent<GuildWarsCastleLogGridItem>())._objectPoint);
			// A battle log row: a member's name (own and enemy colours), position, three attacks and total.
			GameObject _warLogRow = Resource("Prefabs/GuildGUI/GuildWarsBattleLogGridItem");
			GuildWarsBattleLogGridItem _warLogItem = _warLogRow.AddComponent<GuildWarsBattleLogGridItem>();
			_warLogItem._teamColor = new[] { new Color(0.2f, 0.8f, 0.3f), new Color(0.9f, 0.2f, 0.2f) };
			_warLogItem._objectAttackInfos = new GameObject[3];
			for (int i = 0; i < _warLogItem._objectAttackInfos.Length; ++i)
			{
				GuildWarsBattleLogAttackInfo _attack = Part<GuildWarsBattleLogAttackInfo>(_warLogRow, "AttackInfo" + i);
				_attack._teamColor = _warLogItem._teamColor;
				_attack._labelAttackCount.gameObject.AddComponent<nguiTextChanger>()._uiLabel = _attack._labelAttackCount;
				Kit.Labels(_attack._objectPoint);
				_warLogItem._objectAttackInfos[i] = _attack.gameObject;
			}
			Kit.Labels(Kit.Fill(_warLogItem)._objectGuildPosition, _warLogItem._objectTotalScore);
			Kit.Fill(_warLogItem._objectSort.AddComponent<ChildWidgetSort>()).gameObject.SetActive(true);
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
			// The battle log's row: its buttons, each tapped ([0] the revenge, which takes its state: greyed, no tap; the review; the
			// character info), the area's icon, the result's stars and loot with the resource's icon, laid out by its sort.
			GameObject _logRow = Resource("Prefabs/TerritorialGUI/TerritoryLogGridItem");
			TerritoryLogGridItem _logItem = _logRow.AddComponent<TerritoryLogGridItem>();
			_logItem._objectButtonList = new System.Collections.Generic.List<GameObject> { Kit.Child(_logRow, "RevengeButton", true), Kit.Child(_logRow, "ReviewButton", true), Kit.Child(_logRow, "CharInfoButton", true) };
			Kit.TapLabelButton(_logItem._objectButtonList[0], _logItem, "OnClickRevenge");
			Kit.Tap(_logItem._objectButtonList[1], _logItem, "OnClickBattleReviw");
			Kit.Tap(_logItem._objectButtonList[2], _logItem, "OnClickCharInfo");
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
			// The guild icon keeps the mark index its cell gives it: a mark cell's icon's tap selects that mark (OnSelectTrigger).
			((GameObject)Resources.Load("Prefabs/Icon/GuildIcon")).AddComponent<IconSelectTrigger>();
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

// The challenge modes' prefabs (world boss, devil castle, party raid, escort): the grid items and icons
// their lists load, each a blank placeholder with the script the code sends its messages to.
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterChallenge()
		{
			// A boss row of the training list: its name and best scores take their text, its type icon and background their image.
			WorlBossTrainingGridItem _trainingRow = Script<WorlBossTrainingGridItem>("Prefabs/WorldBoss/WorldBossTrainingGridItem");
			Kit.Labels(_trainingRow._objectBossName, _trainingRow._objectBestMyScore, _trainingRow._objectBestWorldScore);
			Kit.Sprites(_trainingRow._objectBossTypeIcon, _trainingRow._objectBossBackground);
			// A milestone row: one icon slot for each of its three rewards.
			WorldBossPointRefreshGridItem _milestone = Script<WorldBossPointRefreshGridItem>("Prefabs/WorldBoss/WorldBossPointRefreshGridItem");
			for (int i = 0; i < 3; ++i)
			{
				_milestone._transIconParent.Add(Part<Transform>(_milestone.gameObject, "Icon" + i));
			}
			// A row of the top ranking: its rank, player's name and level, score and play count take their text.
			WorldBossTopRankingGridItem _topRankRow = Script<WorldBossTopRankingGridItem>("Prefabs/WorldBoss/WorldBossTopRankingGridItem");
			Kit.Labels(_topRankRow._objectRank, _topRankRow._objectUserName, _topRankRow._objectLevel, _topRankRow._objectScore, _topRankRow._objectTotalPlayCount);
			// A row of the player's group: its rank, player's name and score take their text.
			WorldBossMyGroupRankingGridItem _groupRankRow = Script<WorldBossMyGroupRankingGridItem>("Prefabs/WorldBoss/WorldBossMyGroupRankingGridItem");
			Kit.Labels(_groupRankRow._objectRank, _groupRankRow._objectUserName, _groupRankRow._objectScore);
			WorldBossMyPointItem _play = Script<WorldBossMyPointItem>("Prefabs/WorldBoss/WorldBossMyPointItem");
			Kit.Labels(_play._objectPlayCount, _play._objectPoint);
			// A boss row of the info window: the boss's name and type take their text, its type icon its image.
			WorldBossInfoGridItem _bossRow = Script<WorldBossInfoGridItem>("Prefabs/WorldBoss/WorldBossInfoGridItem");
			Kit.Labels(_bossRow._objectBossName, _bossRow._objectBossTypeName);
			Kit.Sprites(_bossRow._objectBossTypeIcon);
			// The reward list's rows: a grade's score and its three rewards' counts; a group's name, reward and cut line.
			WorldBossTotalRewardGridItem _gradeRow = Resource("Prefabs/WorldBoss/WorldBossTotalRewardGridItem").AddComponent<WorldBossTotalRewardGridItem>();
			_gradeRow._objectRewardCountArray = new GameObject[3];
			for (int i = 0; i < 3; ++i)
			{
				_gradeRow._objectRewardCountArray[i] = Part<Transform>(_gradeRow.gameObject, "RewardCount" + i).gameObject;
			}
			Kit.Fill(_gradeRow);
			Kit.Labels(_gradeRow._objectTotalScore);
			Kit.Labels(_gradeRow._objectRewardCountArray);
			WorldBossGroupRewardGridItem _groupRow = Script<WorldBossGroupRewardGridItem>("Prefabs/WorldBoss/WorldBossGroupRewardGridItem");
			Kit.Labels(_groupRow._objectGroupNumber, _groupRow._objectRewardInfo, _groupRow._objectTotalScore);
			Kit.Sprites(_groupRow._objectGroupIcon, _groupRow._objectRewardIcon);

			// A character's item of the world boss battle's point row, and its row of the point detail window.
			WorldBossCharPointItem _pointItem = Script<WorldBossCharPointItem>("Prefabs/WorldBoss/WorldBossCharPointItem");
			Kit.Labels(_pointItem._objectPoint, _pointItem._objectTurnCount);
			Kit.Sprites(_pointItem._objectCharIcon, _pointItem._objectUnionAttackIcon);
			WorldBossCharPointDetailItem _detailItem = Script<WorldBossCharPointDetailItem>("Prefabs/WorldBoss/WorldBossCharPointDetailItem");
			Kit.Labels(_detailItem._objectCharName, _detailItem._objectDefaultPoint, _detailItem._objectPlayPoint, _detailItem._objectTotalPoint);
			Kit.Sprites(_detailItem._objectCharIcon, _detailItem._objectTopTotalPointBg);

			// The world boss's tile on the enemy grid: the plain grid tile's scripts.
			EngineHost.RegisterPrefab("Prefabs/Play/BattleGridItemWorldBoss", Resources.Load("Prefabs/Play/BattleGridItem"));
			// The world boss battle's point pop-up: its label takes the points and their colour (SetText, SetTextColor), and it plays its
			// clip (blank, a second long), then switches itself off.
			GameObject _pointPopUp = Resource("Prefabs/Play/BattlePointObject");
			BattlePointObject _point = _pointPopUp.AddComponent<BattlePointObject>();
			_point._animation = _pointPopUp.AddComponent<Animation>();
			_point._animList = new[] { "BattlePointUp" };
			_point._animation.AddClip(new AnimationClip { name = "BattlePointUp", length = 1f }, "BattlePointUp");
			Kit.Labels(Kit.Fill(_point)._objectPointText);
			// A devil castle battle's condition icon: its title and the count left take their text by SetText.
			GameWidgetDevilCastleIcon _castleIcon = Script<GameWidgetDevilCastleIcon>("Prefabs/Play/GameWidgetDevilCastleIcon");
			Kit.Labels(_castleIcon._objectTitle, _castleIcon._objectCount);

			// The floor row's number, the floor card's reward items and the score tiers take their text by SetText; the floor
			// row's helping friend's portrait its image.
			DevilCastleGridItem _floorRow = Script<DevilCastleGridItem>("Prefabs/DevilCastle/DevilCastleGridItem");
			Kit.Labels(_floorRow._objectFloor);
			Kit.Sprites(_floorRow._objectFriendCharIcon);
			// A friend row of the helper list: its name takes its text.
			Kit.Labels(Script<DevilCastleFriendGridItem>("Prefabs/DevilCastle/DevilCastleFriendGridItem")._objectUserName);
			Kit.Labels(Script<DevilCastleScoreIcon>("Prefabs/DevilCastle/DevilCastleScoreIcon")._objectScore);
			DevilCastleRewardInfoItem _rewardItem = Script<DevilCastleRewardInfoItem>("Prefabs/DevilCastle/DevilCastleRewardInfoItem");
			Kit.Labels(_rewardItem._objectTitle, _rewardItem._objectCondition);
			Kit.Labels(Script<DevilCastleScoreRewardInfoItem>("Prefabs/DevilCastle/DevilCastleScoreRewardInfoItem")._objectTitle);

			// A member's row and a party's row: their names and other texts take their text by SetText.
			PartyRaidMemberInfoItem _member = Script<PartyRaidMemberInfoItem>("Prefabs/PartyRaid/PartyRaidMemberInfoItem");
			Kit.Labels(_member._objectMemberName, _member._objectDamageText);
			// The card's parts stand under its member info, which an empty slot hides (its empty message beside it).
			foreach (GameObject _part in new[] { _member._objectLeaderIcon, _member._objectMemberName, _member._objectMemberNameSort, _member._uiProgressBar.gameObject, _member._objectDamageText, _member._objectBanButton })
			{
				_part.transform.SetParent(_member._objectMemberInfo.transform, false);
			}
			PartyRaidPartyGridItem _party = Script<PartyRaidPartyGridItem>("Prefabs/PartyRaid/PartyRaidPartyGridItem");
			Kit.Labels(_party._objectLevelName, _party._objectPartyName, _party._objectProgressRate, _party._objectCompleteSuccess, _party._objectCompleteFail,
				_party._objectButtonText, _party._objectMemberCount, _party._objectRemainTime);
			// Its level takes its level's colour.
			Scenes.RaidLevelColor(_party._objectLevelName);
			// A dungeon row of the hunt info: its name takes its text, its icon its image.
			PartyRaidHuntInfoGridItem _dungeonRow = Script<PartyRaidHuntInfoGridItem>("Prefabs/PartyRaid/PartyRaidHuntInfoGridItem");
			Kit.Labels(_dungeonRow._objectDungeonName);
			Kit.Sprites(_dungeonRow._objectDungeonIcon);
			// A wave's enemy: its portrait takes the character's image.
			Kit.Sprites(Script<PartyRaidWaveInfoCharIcon>("Prefabs/PartyRaid/PartyRaidWaveInfoCharIcon")._objectCharIcon);
			// A row of nine enemy icons of the hunt info: each a button (its collider, on while it shows a character) whose icon
			// takes the character's image and whose tap opens the character's card.
			Row<SimpleCharIconButton>("Prefabs/PartyRaid/PartyRaidSimpleCharIcon_x9", 9, _cell =>
			{
				Kit.Tap(_cell.gameObject, _cell, "OnIconClick");
				_cell._objectCharIcon = Part<Transform>(_cell.gameObject, "CharIcon").gameObject;
				Kit.Sprites(_cell._objectCharIcon);
			});
			Script<PartyRaidRewardItemIcon>("Prefabs/PartyRaid/PartyRaidRewardItemIcon");
			// A member's column of the reward window: an anchor for each of its reward icons, and its enabled-icon effect.
			PartyRaidRewardMemberSlot _memberSlot = Script<PartyRaidRewardMemberSlot>("Prefabs/PartyRaid/PartyRaidRewardMemberSlot");
			_memberSlot._transformIconArray = new Transform[_memberSlot._maxIconCount];
			for (int i = 0; i < _memberSlot._transformIconArray.Length; ++i)
			{
				_memberSlot._transformIconArray[i] = Part<Transform>(_memberSlot.gameObject, "Icon" + i);
			}
			_memberSlot._iconEnableEffect = "PartyRaidRewardIconEnable";
			// Its member's name and damage take their text by SetText.
			Kit.Labels(_memberSlot._objectMemberName, _memberSlot._objectDamageText);
			// The reward window's disabled-icon and the member slot's enabled-icon effects (_iconDisableEffect, _iconEnableEffect name them).
			Resource("Prefabs/Effect/PartyRaidRewardIconDisable");
			Resource("Prefabs/Effect/PartyRaidRewardIconEnable");

			// A map point: its point and road sprites are widgets it sizes.
			EscortMapObjectItem _mapItem = Script<EscortMapObjectItem>("Prefabs/EscortBattleGUI/EscortMapObjectItem");
			_mapItem._objectSpritePoint.AddComponent<UISprite>();
			_mapItem._objectSpriteLoad.AddComponent<UISprite>();
			// Its point's number, name and zone type take their text; the safe and end zones' reward box shows the escort gold
			// (and, at a safe zone, the health recovery) it lays out.
			Kit.Labels(_mapItem._objectPointIndex, _mapItem._objectPointName, _mapItem._objectPointType);
			EscortSafeZoneRewardInfoBox _rewardBox = Kit.Fill(_mapItem._objectTextBox.AddComponent<EscortSafeZoneRewardInfoBox>());
			_rewardBox._defalutBoxSize = new Vector2(200f, 60f);
			_rewardBox._distanceY = 15;
			foreach (GameObject _part in new[] { _mapItem._objectPointIndex, _mapItem._objectPointName, _mapItem._objectPointType, _mapItem._objectTextBox })
			{
				_part.SetActive(false);
			}

			// The world boss's popular-character row is the duels' (Prefabs.Pvp.cs registers it, with its labels and gauges).
		}

		/// <summary>A Resources placeholder carrying T (filled) on its root.</summary>
		static T Script<T>(string _path) where T : Component
		{
			return Kit.Fill(Resource(_path).AddComponent<T>());
		}
	}
}

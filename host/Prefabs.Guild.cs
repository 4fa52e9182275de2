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
			Kit.Fill(Resource("Prefabs/GuildGUI/GuildMemberItem").AddComponent<MemberGridItem>());
			Kit.Fill(Resource("Prefabs/GuildGUI/GuildListGridItem").AddComponent<GuildListGridItem>());
			Kit.Fill(Resource("Prefabs/ReviewWindowGui/GuildBoardGridItem").AddComponent<GuildBoardGridItem>());
			Kit.Fill(Resource("Prefabs/GuildGUI/GuildWarsCastleFriendly").AddComponent<GuildwarObjectAnimationPlay>());
			Kit.Fill(Resource("Prefabs/GuildGUI/GuildWarsCastleEnemy").AddComponent<GuildwarObjectAnimationPlay>());
			TerritorialTile _tile = Kit.Fill(Resource("Prefabs/TerritorialGUI/TerritorialTile").AddComponent<TerritorialTile>());
			for (int i = 0; i < _tile._gradationColors.Length; ++i)
			{
				_tile._gradationColors[i] = new LabelGradationColor();
			}
			Kit.Fill(Resource("Prefabs/TerritorialGUI/TerritorialObject").AddComponent<TerritoryObjectAnimationPlay>());
			Kit.Fill(Resource("Prefabs/TerritorialGUI/TerritorialNewbieWindow").AddComponent<TerritorialNewbieWindow>());
			Kit.Fill(Resource("Prefabs/TerritorialGUI/TerritoryLogGridItem").AddComponent<TerritoryLogGridItem>());
			GameObject _marks = Resource("Prefabs/GuildGUI/GuildMarkGridItemX4");
			GridItemListOut _markList = Kit.Fill(_marks.AddComponent<GridItemListOut>());
			_markList._itemList = new GameObject[4];
			for (int i = 0; i < _markList._itemList.Length; ++i)
			{
				_markList._itemList[i] = Part<GuildMarkGridItem>(_marks, "GuildMarkGridItem" + i).gameObject;
			}
		}
	}
}

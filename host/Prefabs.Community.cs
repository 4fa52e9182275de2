// Placeholders of the mail, item inventory, friend and chat windows' list rows and viewers.
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterCommunity()
		{
			Kit.Fill(Resource("Prefabs/MailGUI/MailGridItem").AddComponent<MailGridItem>());
			Kit.Fill(Resource("Prefabs/FriendGUI/FriendListItem").AddComponent<FriendListItem>());
			Kit.Fill(Resource("Prefabs/ChannelGUI/ChannelGridItem").AddComponent<ChannelGridItem>());
		}
	}
}

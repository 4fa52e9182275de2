// Placeholders of the mail, item inventory, friend and chat windows' list rows and viewers.
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterCommunity()
		{
			Kit.Fill(Resource("Prefabs/MailGUI/MailGridItem").AddComponent<MailGridItem>());
			// A friend row's name, level and last seen take their texts, its tier icons their images.
			FriendListItem _friend = Kit.Fill(Resource("Prefabs/FriendGUI/FriendListItem").AddComponent<FriendListItem>());
			Kit.Labels(_friend._objectFriendID, _friend._objectFriendLevel, _friend._objectAccessTime);
			Kit.Sprites(_friend._objectTierIcon, _friend._objectNewStarTierIcon);
			// A chat row lays its labels out in a line (Sort).
			GameObject _chatRow = Resource("Prefabs/ChannelGUI/ChannelGridItem");
			Kit.Fill(_chatRow.AddComponent<ChannelGridItem>());
			Kit.Fill(_chatRow.AddComponent<ChildLabelSort>());
			Kit.Labels(Kit.Fill(Resource("Prefabs/ArchiveGUI/ArchiveGridItem").AddComponent<ArchiveGridItem>())._objectButton);
			Kit.Fill(Resource("Prefabs/AllReciveResult/AllReciveResultGridItem").AddComponent<AllReciveResultGridItem>());
			Kit.Sprites(Kit.Fill(Resource("Prefabs/NoticeGUI/NoticeGridItem").AddComponent<NoticeGridItem>())._objectIcon);
			WebViewObject _webView = Resource("Prefabs/GlobalGUI/WebViewObject").AddComponent<WebViewObject>();
			_webView._objectBackgroundArray = new GameObject[(int)WebViewType.WVT_MAX];
			for (int i = 0; i < _webView._objectBackgroundArray.Length; i++)
			{
				_webView._objectBackgroundArray[i] = Kit.Child(_webView.gameObject, "Background" + i, false);
			}
			Kit.Fill(_webView);
			GameObject _secession = Resource("Prefabs/GameSecessionWindow/UserGameSecessionWindow - Modal");
			Kit.Fill(_secession.AddComponent<GameSecessionWindow>());
			// Its close tap (OnClose) is the modal window's.
			_secession.AddComponent<ModalWindow>();
			// The settings' voice list rows (a voice's name; a tap asks and reports the voice).
			Kit.Fill(Resource("Prefabs/GameSettingGUI/VoiceGridItem").AddComponent<VoiceGridItem>());
			// The player card's win/loss counts by mode (BattleCountWindow, under "Modals"), closed by its modal window; wins green, losses red.
			GameObject _battleCount = Resource("Prefabs/BattleCountWindow/BattleCountWindow");
			BattleCountWindow _counts = Kit.Fill(_battleCount.AddComponent<BattleCountWindow>());
			_counts._bbCodeWin = "[00ff00]";
			_counts._bbCodeLose = "[ff0000]";
			_battleCount.AddComponent<ModalWindow>();
			// The select item box's grid row: five cells, each showing an item and sending its pick.
			GameObject _targetRow = Resource("Prefabs/ReciveTargetItemWindowGUI/ReciveTargetItemGridItemx5");
			GridItemListOut _targetCells = _targetRow.AddComponent<GridItemListOut>();
			_targetCells._itemList = new GameObject[5];
			for (int i = 0; i < _targetCells._itemList.Length; i++)
			{
				_targetCells._itemList[i] = Part<ReciveTargetItemGridItem>(_targetRow, "Cell" + i).gameObject;
			}
			// The viewers the mail and the item inventory show the selected item in, with their scripts (the prologue's and
			// the shop's lists register them blank before; the character, equipment and soul item viewers are the characters').
			Kit.Fill(Resource("Prefabs/ViewerGUI/CurrencyViewer").AddComponent<CurrencyViewer>());
			Scenes.RandomBoxViewerImages(Kit.Fill(Resource("Prefabs/ViewerGUI/RandomBoxViewer").AddComponent<RandomBoxViewer>()));
			Kit.Fill(Resource("Prefabs/ViewerGUI/ResourcesViewer").AddComponent<ResourcesViewer>());
			Kit.Fill(Resource("Prefabs/ViewerGUI/CostumeViewer").AddComponent<CostumeRandomBoxViewer>());
		}
	}
}

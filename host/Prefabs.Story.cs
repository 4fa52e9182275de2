// Story mode, loaded by the lobby's StoryModeButton and its shortcut slot under "Modals": the window's tabs (the
// story books, the relationships and a talk book a season), the book window its items open with its pages (bundle
// placeholders), and the lists' rows.
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		static void RegisterStory()
		{
			// The window: a tab a part (StoryModeTabWindow shows the season 2 tab while that season is open and lays the tabs
			// out, ChildWidgetSort); closed by its ModalWindow.
			GameObject _window = Resource("Prefabs/StoryMode/StoryModeWindow - Modal");
			_window.SetActive(false);
			GameObject[] _contains = { StoryBooks(_window), Relationships(_window), TalkBook(_window, CampaignModeSeasonType.CMST_SEASON_1), TalkBook(_window, CampaignModeSeasonType.CMST_SEASON_2) };
			TabWindow _tabs = Scenes.AddTabWindow(_window, _contains);
			ChildWidgetSort _sort = _window.AddComponent<ChildWidgetSort>();
			_sort._sortObject = _tabs._objectButtonList;
			_sort._sortOffset = new float[_contains.Length];
			foreach (GameObject _button in _tabs._objectButtonList)
			{
				_button.AddComponent<UIWidget>();
			}
			_window.AddComponent<StoryModeTabWindow>()._objectSeason2TabButton = _tabs._objectButtonList[3];
			_window.AddComponent<ModalWindow>();

			// The book window: its page buttons (their taps turn the page; SetButtonEnable: no tap past the first or last), page
			// label, the art's and the text's parents, its scroll panel; closed by its ModalWindow. The pages the tables name are blank bundle placeholders.
			GameObject _book = Resource("Prefabs/StoryMode/StoryBookWindow - Modal");
			StoryBookWindow _bookWindow = _book.AddComponent<StoryBookWindow>();
			_bookWindow._objectScrollPanel = Scenes.ScrollPanel(_book, "Panel", UIScrollView.Movement.Vertical);
			_bookWindow._objectWebNovelArt = Kit.Child(_bookWindow._objectScrollPanel, "WebNovelArt", true);
			_bookWindow._objectNovelText = Kit.Child(_bookWindow._objectScrollPanel, "NovelText", true);
			Kit.Fill(_bookWindow);
			Kit.TapLabelButton(_bookWindow._objectNextPage, _bookWindow, "OnClickNextPage");
			Kit.TapLabelButton(_bookWindow._objectPrevPage, _bookWindow, "OnClickPrevPage");
			_book.AddComponent<ModalWindow>();
			foreach (string _page in new[] { "STORY_01", "STORY_01_TEXT", "STORY_02", "STORY_11" })
			{
				Bundle(_page);
			}

			// The rows: four books or relationships a row, each its name, image and new title; a talk book's chapter row.
			GridItemListOut _books = Resource("Prefabs/StoryMode/StoryModeItemx4").AddComponent<GridItemListOut>();
			GridItemListOut _relationships = Resource("Prefabs/StoryMode/StoryModeRelationShipsItemx4").AddComponent<GridItemListOut>();
			_books._itemList = new GameObject[4];
			_relationships._itemList = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				StoryModeItem _item = Part<StoryModeItem>(_books.gameObject, "Item" + i);
				Kit.Labels(_item._objectLock);
				Kit.Sprites(_item._objectThumb);
				NewTitle(_item._objectNewTitle);
				_books._itemList[i] = _item.gameObject;
				StoryBookrRelationshipsItem _relationship = Part<StoryBookrRelationshipsItem>(_relationships.gameObject, "Item" + i);
				Kit.Sprites(_relationship._objectThumb);
				NewTitle(_relationship._objectNewTitle);
				_relationships._itemList[i] = _relationship.gameObject;
			}
			Kit.Fill(Resource("Prefabs/StoryTalkBookGUI/StoryTalkBookGroupGridItem").AddComponent<StoryTalkBookGroupGridItem>());
			// A talk book's stage row: its stage's name and a button for each of its talks (up to four), each telling the row.
			StoryTalkBookListGridItem _talkRow = Kit.Fill(Resource("Prefabs/StoryTalkBookGUI/StoryTalkBookListGridItem").AddComponent<StoryTalkBookListGridItem>());
			_talkRow._objectTalkButtons = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				StoryTalkBookItemButton _talkButton = Part<StoryTalkBookItemButton>(_talkRow.gameObject, "TalkButton" + i);
				_talkButton._objectParent = _talkRow.gameObject;
				_talkRow._objectTalkButtons[i] = _talkButton.gameObject;
			}
		}

		/// <summary>A book's new title (StoryBookNewTitle): its image and text.</summary>
		public static void NewTitle(GameObject _title)
		{
			StoryBookNewTitle _newTitle = Kit.Fill(_title.AddComponent<StoryBookNewTitle>());
			Kit.Sprites(_newTitle._NewTitleicon);
			Kit.Labels(_newTitle._NewTitlelabel);
			_title.SetActive(false);
		}

		/// <summary>The story books' tab (StoryModeContain): its list (StoryModeGridList, a UIWrapContent's rows) in its panel.</summary>
		static GameObject StoryBooks(GameObject _window)
		{
			StoryModeContain _contain = Kit.Child(_window, "StoryModeContain", false).AddComponent<StoryModeContain>();
			StoryModeGridList _list = Scenes.PanelList<StoryModeGridList>(_contain.gameObject, "StoryGridList", "_ownerWindow", _contain.gameObject, false);
			_contain._objectStoryGridList = _list.gameObject;
			_contain._objectStoryGridPanel = _list._objectPanel;
			_contain._objectStoryGridPanel.SetActive(false);
			return _contain.gameObject;
		}

		/// <summary>The relationships' tab (StoryBookrRelationshipsContain): its list (StoryBookrRelationshipsGrid) in its panel.</summary>
		static GameObject Relationships(GameObject _window)
		{
			StoryBookrRelationshipsContain _contain = Kit.Child(_window, "RelationshipsContain", false).AddComponent<StoryBookrRelationshipsContain>();
			StoryBookrRelationshipsGrid _grid = Scenes.PanelList<StoryBookrRelationshipsGrid>(_contain.gameObject, "RelationshipsGridList", "_ownerWindow", _contain.gameObject, false);
			_contain._objectRelationshipsGridList = _grid.gameObject;
			_contain._objectRelationshipsGridPanel = _grid._objectPanel;
			_contain._objectRelationshipsGridPanel.SetActive(false);
			return _contain.gameObject;
		}

		/// <summary>
		/// A season's talk book tab (StoryTalkBookContain): its chapters' list (StoryTalkBookGroupList) and the chosen chapter's
		/// stages (StoryTalkBookGridListItem), each in its panel.
		/// </summary>
		static GameObject TalkBook(GameObject _window, CampaignModeSeasonType _season)
		{
			StoryTalkBookContain _contain = Kit.Child(_window, "TalkBookContain" + (int)_season, false).AddComponent<StoryTalkBookContain>();
			_contain.campaignSeasonType = _season;
			StoryTalkBookGroupList _groups = Scenes.PanelList<StoryTalkBookGroupList>(_contain.gameObject, "GroupGridList", null, null, false);
			_contain._objectGroupGridList = _groups.gameObject;
			_contain._objectGroupGridPanel = _groups._objectPanel;
			_contain._objectGroupGridPanel.SetActive(false);
			StoryTalkBookGridListItem _items = Scenes.PanelList<StoryTalkBookGridListItem>(_contain.gameObject, "ItemGridList");
			_contain._objectStoryTalkItemGridList = _items.gameObject;
			_contain._objectStoryTalkItemGridPanel = _items._objectPanel;
			_contain._objectStoryTalkItemGridPanel.SetActive(false);
			return _contain.gameObject;
		}
	}
}

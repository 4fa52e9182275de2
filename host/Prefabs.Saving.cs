// The saving mode's prefabs: the saving screen (its manager, and the release that a press held unlocks), the
// illustration and theme select windows with their lists, and their rows of five cells.
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterSaving()
		{
			GameObject _screen = Resource("Prefabs/SavingMode/UIRoot(SavingMode)");
			SavingManager _manager = Kit.Fill(_screen.AddComponent<SavingManager>());
			Kit.Fill(Kit.Add<ButtonEnable>(_manager._objectBlind));
			SavingModeRelease _release = Part<SavingModeRelease>(_screen, "SavingModeRelease");
			_release._objectRoot = _screen;

			SelectWindow<SavingIllustSelectWindow, SavingIllustSelectGrid>("SavingillustrationWindow");
			SelectWindow<SavingThemeSelectWindow, SavingThemeSelectGrid>("SavingThemeWindow");
			foreach (GameObject _cell in Row<SavingIllustSelectItem>("SavingillustrationSelectGridItemx5"))
			{
				Kit.Sprites(_cell.GetComponent<SavingIllustSelectItem>()._objectNone);
			}
			// A theme cell's colour swatch, which the random theme's cell shows as the random mark's image.
			foreach (GameObject _cell in Row<SavingThemeSelectItem>("SavingThemeSelectGridItemx5"))
			{
				UISprite _theme = _cell.GetComponent<SavingThemeSelectItem>()._spriteTheme;
				Kit.Add<nguiSpriteChanger>(_theme.gameObject)._uiSprite = _theme;
			}
		}

		/// <summary>A select window (closed by its ModalWindow) over its list, a UIWrapContent in a scroll panel, which tells the window its pick.</summary>
		static void SelectWindow<TWindow, TGrid>(string _name) where TWindow : Component where TGrid : Component
		{
			GameObject _window = Resource("Prefabs/SavingMode/" + _name);
			Kit.Add<ModalWindow>(_window);
			TWindow _script = Kit.Add<TWindow>(_window);
			GameObject _list = Scenes.PanelList<TGrid>(_window, "Grid", "_objectParent", _window, false).gameObject;
			typeof(TWindow).GetField(typeof(TWindow) == typeof(SavingThemeSelectWindow) ? "_objecThemeSelectGrid" : "_objectIllustSelectGrid").SetValue(_script, _list);
			Kit.Fill(_script);
		}

		/// <summary>A list's row of five cells (GridItemListOut), each carrying T.</summary>
		static GameObject[] Row<T>(string _name, string _folder = "Prefabs/SavingMode/") where T : Component
		{
			GameObject _row = Resource(_folder + _name);
			GameObject[] _cells = new GameObject[5];
			for (int i = 0; i < _cells.Length; i++)
			{
				_cells[i] = Part<T>(_row, "Cell" + i).gameObject;
			}
			_row.AddComponent<GridItemListOut>()._itemList = _cells;
			return _cells;
		}
	}
}

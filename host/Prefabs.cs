// The prefabs the code loads, as the editor's build would hold them: each is a blank placeholder (no art)
// carrying the scripts the code takes from it, with the fields their paths use. Resource prefabs are
// found by Resources.Load(path); bundle prefabs by name in their "prefabs<first letter>" bundle, which
// Program builds from BundleNames. Each feature registers its own in its Prefabs.<Feature>.cs.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		static readonly List<string> s_bundleNames = new List<string>();

		/// <summary>The names of the bundle prefabs registered, for the bundles Program builds.</summary>
		public static IEnumerable<string> BundleNames
		{
			get { return s_bundleNames; }
		}

		public static void Register()
		{
			s_bundleNames.Clear();
			// The top bar's currency button (MainInfo, and the mode windows' currency bars).
			Kit.Sprites(Kit.Fill(Resource("Prefabs/GlobalGUI/Button - Currency").AddComponent<MyInfoCurrency>())._objectIcon);
			// The icons many windows make (rewards, goods, mail, rankings, friends): registered once for all. The currency
			// icon's tap sends its row's OnSelectTrigger, as the character icons' does; its image and count take their messages.
			GameObject _currency = Resource("Prefabs/Icon/CurrencyIcon");
			_currency.AddComponent<IconSelectTrigger>();
			CurrencyIcon _currencyIcon = Kit.Fill(_currency.AddComponent<CurrencyIcon>());
			Kit.Sprites(_currencyIcon._objectIcon);
			Kit.Labels(_currencyIcon._objectCount);
			// The atlas of the currency, item, card and guild mark images ("GUI1*icon_gold", "GUI1*res_1"), a blank one (no art).
			Resource("Atlas/GUI1/GUI1").AddComponent<UIAtlas>();
			// The item icon: its image, under and upper images take their images, its count its text.
			ItemIcon _itemIcon = Kit.Fill(Resource("Prefabs/Icon/ItemIcon").AddComponent<ItemIcon>());
			Kit.Sprites(_itemIcon._objectIcon, _itemIcon._objectIconUnder, _itemIcon._objectIconUpper);
			Kit.Labels(_itemIcon._objectCount);
			// Its tap, as the character icons': the row's OnSelectTrigger with the index the row gives it (a reward viewer's box).
			_itemIcon.gameObject.AddComponent<IconSelectTrigger>();
			// The character icons: their tap sends the row's OnSelectTrigger with the icon's unique index; their parts take
			// what the rows send them (stars, skill level, inventory state and lock, disabled and usable marks, the star
			// effect, the deck sequence, the picture and type background, the leader frame, the level and its max mark, the
			// runes of its two slots, the cost).
			foreach (string _path in new[] { "Prefabs/Icon/CharSimpleIcon", "Prefabs/Icon/CharIcon" })
			{
				GameObject _char = Resource(_path);
				_char.AddComponent<IconSelectTrigger>();
				Kit.Fill(_char.AddComponent<IconStar>());
				Kit.Labels(Kit.Fill(_char.AddComponent<IconSkillLevel>())._objectSkillLevel);
				Kit.Fill(_char.AddComponent<IconState>());
				Kit.Fill(_char.AddComponent<IconSetResource>());
				Kit.Fill(_char.AddComponent<IconStarPointEff>());
				GameObject _sequence = Kit.Fill(_char.AddComponent<IconSequence>())._objectSequenceLabel;
				Kit.Sprites(_sequence);
				Kit.Labels(_sequence);
				Kit.Sprites(Kit.Fill(_char.AddComponent<IconChar>())._objectChar, Kit.Fill(_char.AddComponent<IconFrame>())._objectFrame);
				Kit.Labels(Kit.Fill(_char.AddComponent<IconLevel>())._objectLevel);
				Kit.Sprites(Kit.FillArrays(_char.AddComponent<IconRune>(), 2)._objectRuneArray);
				Kit.Labels(Kit.Fill(_char.AddComponent<IconCost>())._objectCost);
			}
			RegisterLobby();
			RegisterBattle();
			RegisterProlog();
			RegisterPvp();
			RegisterChallenge();
			RegisterGuild();
			RegisterCharacters();
			RegisterShop();
			RegisterCommunity();
			RegisterSpecial();
			RegisterDeck();
			RegisterWidgets();
			RegisterGuide();
			RegisterMissions();
			RegisterPvpRewards();
			RegisterMainInfo();
			RegisterSaving();
			RegisterCostume();
			RegisterGrowthSlots();
			RegisterStory();
		}

		static partial void RegisterLobby();
		static partial void RegisterBattle();
		static partial void RegisterProlog();
		static partial void RegisterPvp();
		static partial void RegisterChallenge();
		static partial void RegisterGuild();
		static partial void RegisterCharacters();
		static partial void RegisterShop();
		static partial void RegisterCommunity();
		static partial void RegisterSpecial();
		static partial void RegisterWidgets();
		static partial void RegisterMainInfo();
		static partial void RegisterSaving();
		static partial void RegisterCostume();
		static partial void RegisterGrowthSlots();

		/// <summary>A placeholder that Resources.Load(_path) returns, named after the path's last part.</summary>
		public static GameObject Resource(string _path)
		{
			return EngineHost.CreatePrefab(_path, _path.Substring(_path.LastIndexOf('/') + 1));
		}

		/// <summary>A placeholder that ResourceManager.Load(BundleType.Prefab, _name) returns from its bundle.</summary>
		public static GameObject Bundle(string _name)
		{
			if (!s_bundleNames.Contains(_name))
			{
				s_bundleNames.Add(_name);
			}
			return EngineHost.CreateBundlePrefab(_name);
		}

		/// <summary>A child of a placeholder carrying T (a Transform: its own), filled as Kit.Fill does.</summary>
		public static T Part<T>(GameObject _prefab, string _name) where T : Component
		{
			GameObject _child = new GameObject(_name);
			_child.transform.SetParent(_prefab.transform, false);
			return Kit.Fill(_child.GetComponent<T>() ?? _child.AddComponent<T>());
		}
	}
}

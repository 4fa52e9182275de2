// The ready window's list rows that its set bonus and friend lists make, the number keypad that the repeat and background
// windows open, and the background battle's reward row.
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		static void RegisterBattleReady()
		{
			// A set bonus row: its set's name, and an icon for each of the set's members (its set has two).
			BattleReadyExtendSetEffectItem _setItem = Kit.Fill(Resource("Prefabs/BattleReadyGUI/BattleReadyExtendSetEffectItem").AddComponent<BattleReadyExtendSetEffectItem>());
			_setItem._maxIcons = 3;
			_setItem._iconScale = Vector3.one;
			// A friend's or helper's row: its leader's icon, the name plate taking its text, the helper's gold (sorted).
			GameObject _friendRow = Resource("Prefabs/BattleReadyGUI/BattleReadyExtendFriendGridItem");
			BattleReadyExtendFriendGridItem _friendItem = Kit.Fill(_friendRow.AddComponent<BattleReadyExtendFriendGridItem>());
			Kit.Labels(_friendItem._objectFriendID);
			Kit.Fill(_friendRow.AddComponent<ChildLabelSort>());

			// The number keypad (found by its name under "Modals"): its ten number keys, its plus keys (1, 10, 100), its
			// delete and OK keys, the password and count pop-ups, the keys' sort (active, as the keypad sorts it).
			GameObject _keyPad = Resource("Prefabs/NumberKeyPad/NumberKeyPad - Window");
			NumberKeyPadWindow _window = Kit.Fill(_keyPad.AddComponent<NumberKeyPadWindow>());
			Kit.Fill(_window._objectSort.AddComponent<ChildLabelSort>());
			_window._objectSort.SetActive(true);
			for (int i = 0; i < 10; i++)
			{
				KeyPadButton(_window._objectNumberButton, _keyPad, "NumberKey" + i, i);
			}
			foreach (int _plus in new[] { 1, 10, 100 })
			{
				KeyPadButton(_window._objectplusButton, _keyPad, "PlusKey" + _plus, _plus);
			}

			// A background battle's reward row: its icon (with its upper and under images), name and count.
			BattleRepeatGridItem _rewardRow = Kit.Fill(Resource("Prefabs/BattleRepeatGUI/BattleRepeatGridItem").AddComponent<BattleRepeatGridItem>());
			Kit.Sprites(_rewardRow._objectIcon, _rewardRow._objectIconUpper, _rewardRow._objectIconUnder);
			Kit.Labels(_rewardRow._objectSubInfoLabel);
			Kit.Fill(_rewardRow.gameObject.AddComponent<ChildLabelSort>());
			// A running background battle's reward cell: its icon (with its upper and under images) and count.
			BattleRepeatSimpleGridItem _simpleRow = Kit.Fill(Resource("Prefabs/BattleRepeatGUI/BattleRepeatSimpleGridItem").AddComponent<BattleRepeatSimpleGridItem>());
			Kit.Sprites(_simpleRow._objectIcon, _simpleRow._objectIconUpper, _simpleRow._objectIconUnder);
		}

		/// <summary>A key of the keypad under _group: its tap sends the window its number (SetCount, or SetCountPlus for a plus key).</summary>
		static void KeyPadButton(GameObject _group, GameObject _keyPad, string _name, int _number)
		{
			NumberKeyPadButton _key = Part<NumberKeyPadButton>(_group, _name);
			_key._ojbectWindow = _keyPad;
			_key._keyNubmer = _number;
		}
	}
}

// The values the lobby shows that its scripts hand on: the player's own info (level, ID, exp and guild, its tooltip with
// the level's costs and the exp to go), the daily mission's count on the mission button, and the event banner that shows
// the alarms (a mission's progress, a territory's defeat) as they are queued.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		static void LobbyValues(MainInfo _info, GameObject _uiRoot)
		{
			// The player's info: its labels, exp gauge and guild icon; its tap opens its tooltip (three rows), the tooltip's close.
			MyInfoUserData _myInfo = AddChild<MyInfoUserData>(_info.gameObject, "MyInfo", true);
			GuildIcon _guildIcon = Fill(Add<GuildIcon>(_myInfo._objectGuildIcon));
			Sprites(_guildIcon._objectIcon, _guildIcon._objectLine);
			MyInfoTooltip _tooltip = FillArrays(Add<MyInfoTooltip>(Child(_myInfo.gameObject, "MyInfoTooltip", true)), 3);
			_tooltip._spriteTooltip.gameObject.SetActive(false);
			Add<UIButton>(_myInfo.gameObject).onClick.Add(new EventDelegate(_tooltip, "OpenTooltip"));
			_info._transformMyInfo = _myInfo.transform;
			// The mission button's count of the day's main mission (active, as its refresh is a message).
			Fill(Add<MissionMainButtonCount>(_info._objectMissionButtonCount)).gameObject.SetActive(true);
			// The event banner: its title and text, its icon and its two fading parts.
			EventAlarm _alarm = AddChild<EventAlarm>(_uiRoot, "EventAlarm", true);
			_alarm._objectChilds = new[] { Child(_alarm.gameObject, "Back", true), Child(_alarm.gameObject, "Frame", true) };
			System.Array.ForEach(_alarm._objectChilds, _child => Fill(Add<ColorFadeEffect>(_child)));
			Sprites(_alarm._objectSpecialSprite);
			Fill(Add<ColorFadeEffect>(_alarm._objectSpecialSprite));
			_alarm._objectSpecialSprite.SetActive(false);
		}
	}
}

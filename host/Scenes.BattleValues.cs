// The values the battle's widgets show that the battle hands on: the duels' match title (both players' IDs, ratings
// and tiers), the stars' counters (deaths and turns left toward the campaign's, guild war's and territory's stars),
// the skill banner (the skill's name, a passed turn, a cool time's turns left) and the union's scene.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		static void BattleValues(GameWidgetMain _main, GameTurnManager _turn)
		{
			// The duels' title: each side's ID, rating and tier icon.
			GameWidgetDuelMatchTitle _title = Fill(Add<GameWidgetDuelMatchTitle>(_main._objectDuelMatchTitle));
			Sprites(_title._objectBlueTierIcon, _title._objectRedTierIcon);
			// The stars' counters on the widget (GameManager sends it SetWidgetStar, SetResult): a star, its empty form, its
			// animation and its two counter labels for each of the three stars (the clear's, the deaths', the turns').
			GameWidgetMainStar _star = FillArrays(Add<GameWidgetMainStar>(_main.gameObject), 3);
			_star._objectWidget.SetActive(true);
			System.Array.ForEach(_star._objectStar, _object => _object.SetActive(true));
			// The skill banner: the used skill's name (shown and hidden by its animation), a passed turn's and a cool time's
			// texts.
			GameWidgetSkill _skill = Fill(Add<GameWidgetSkill>(_turn._objectWidgetSkill));
			_skill.gameObject.SetActive(true);
			Fill(Add<GameWidgetSkillHelp>(_skill._objectSkillUse));
			Labels(_skill._objectSkillPass, _skill._objectSkillCoolTime);
			_skill._objectSkillPass.SetActive(false);
			_skill._objectSkillCoolTime.SetActive(false);
			// The union's scene: the set's name, the characters' names and a card for each of three characters.
			GameWidgetUnionScene _union = Add<GameWidgetUnionScene>(_turn._objectWidgetUnion);
			_union._objectCharList = new[] { Child(_union.gameObject, "Char0", false), Child(_union.gameObject, "Char1", false), Child(_union.gameObject, "Char2", false) };
			Sprites(_union._objectCharList);
			Fill(_union);
		}
	}
}

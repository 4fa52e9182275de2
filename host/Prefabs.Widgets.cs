// The prefabs of the battle's and the cards' skill panels and of the duels: the buff icon (its tap selects its row's
// buff), the skill range icon (its tap opens the range tooltip) and the duels' tier change effect.
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterWidgets()
		{
			// A skill panel's buff icon: its tap sends its row OnSelectTrigger with its slot, as the character icons' does; its
			// image, ban mark, lock words, upgrade badge and (in battle) remaining turns and value take theirs.
			GameObject _buffIcon = Resource("Prefabs/Icon/BuffIcon");
			_buffIcon.AddComponent<IconSelectTrigger>();
			IconBuff _iconBuff = Kit.Fill(_buffIcon.AddComponent<IconBuff>());
			Kit.Sprites(_iconBuff._objectIcon, _iconBuff._objectBan);
			Kit.Labels(_iconBuff._objectLock, _iconBuff._objectInfo, _iconBuff._objectRemainTurn, _iconBuff._objectRemainValue);
			// A skill panel's range icon: its range dots take their image and colour, its upgrade badge its text.
			SkillRangeUI _range = Kit.Fill(Resource("Prefabs/Icon/CharSkillRangeIcon").AddComponent<SkillRangeUI>());
			Kit.Sprites(_range._objectRangeDotsIcon);
			Kit.Labels(_range._objectInfo);
			// A duel tier's change (the duel windows load it): the new and the old tier's icons.
			GameObject _tierEffect = Resource("Prefabs/Effect/DuelTier_eff");
			DuelChangeTierEffect _tier = _tierEffect.AddComponent<DuelChangeTierEffect>();
			_tier._spriteList = new[] { Part<UISprite>(_tierEffect, "Tier0"), Part<UISprite>(_tierEffect, "Tier1") };
			Kit.Fill(_tier);
		}
	}
}

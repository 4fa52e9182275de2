// The growth rows' material slots: the level-up, skill-up and synthesis rows' slots (CharacterGrowStuffIcon, each making
// its character icon, whose tap takes the material back), the soul item level-up row's (SoulItemGrowStuffIcon), the rune
// grade up row's (EquipGrowStuffIcon, likewise with its rune icon), and the
// skill-up row's skill information (SkillUpInformation).
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterGrowthSlots()
		{
			foreach (string _path in new[] { "Prefabs/CharUpgrade/CharLevelupTargetGridItem", "Prefabs/CharUpgrade/CharSkillupTargetGridItem", "Prefabs/CharUpgrade/CharSynthesisTargetGridItem" })
			{
				GameObject _row = (GameObject)Resources.Load(_path);
				foreach (MonoBehaviour _script in _row.GetComponents<MonoBehaviour>())
				{
					System.Reflection.FieldInfo _field = _script.GetType().GetField("_objectStuffIconArray");
					if (_field == null)
					{
						continue;
					}
					foreach (GameObject _slot in (GameObject[])_field.GetValue(_script))
					{
						Kit.Labels(Kit.Fill(_slot.AddComponent<CharacterGrowStuffIcon>())._objectExp);
						_slot.GetComponent<CharacterGrowStuffIcon>()._objectExp.SetActive(false);
					}
				}
			}
			// The skill-up row's skill information beside its target (its skill's icons, name and levels before and after).
			CharSkillUpTargetGridItem _skillUpRow = ((GameObject)Resources.Load("Prefabs/CharUpgrade/CharSkillupTargetGridItem")).GetComponent<CharSkillUpTargetGridItem>();
			SkillUpInformation _information = Kit.Fill(_skillUpRow._objectSkillUpInfomation.AddComponent<SkillUpInformation>());
			Kit.Fill(_information._objectSort.AddComponent<ChildLabelSort>());
			SoulItemLevelupTargetGridItem _soulItemRow = ((GameObject)Resources.Load("Prefabs/SoulItemWindow/SoulItemLevelupTargetGridItem")).GetComponent<SoulItemLevelupTargetGridItem>();
			foreach (GameObject _slot in _soulItemRow._objectStuffIconArray)
			{
				Kit.Labels(Kit.Fill(_slot.AddComponent<SoulItemGrowStuffIcon>())._objectExpBonus);
				_slot.GetComponent<SoulItemGrowStuffIcon>()._objectExpBonus.SetActive(false);
			}
			foreach (GameObject _slot in ((GameObject)Resources.Load("Prefabs/CharEquipmentWindow/EquipGrowthupTargetGridItem")).GetComponent<EquipGrowthupTargetGridItem>()._objectStuffIconArray)
			{
				Kit.Fill(_slot.AddComponent<EquipGrowStuffIcon>());
			}
		}
	}
}

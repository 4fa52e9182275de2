// The character card's parts that its ability panels hold: the rune slot panel (CharAbilltySlotInfo: two slots, each a
// rune icon made in its parent, its name, grade and empty mark), the set panel (CharSetInfoMation: the set's icon, name
// and its members' icons, CharDisplayIconItem, and the set's tooltip), and the card's section tabs (ScrollTabIndexButton)
// that slide its panel (PanelSlideMove: level, skill, rune, soul item, awakening, evolution).
using System.Reflection;
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		static void BuildCardParts()
		{
			GameObject _cardObject = s_uiMoveController._targetWindowList[(int)UIMoveTargetWindowsType.UTWT_CHAR_CARD_WINDOW];
			CharAbillty _abillty = _cardObject.GetComponent<CharCardModalWindow>()._objectCharAbillty.GetComponent<CharAbillty>();

			CharAbilltySlotInfo _slots = Add<CharAbilltySlotInfo>(_abillty._objectEquipInfo);
			_slots._objectCharCardWindow = _cardObject;
			_slots._iconParent = new Transform[2];
			_slots._objectEmptySlot = new GameObject[2];
			_slots._objectSlotName = new GameObject[2];
			_slots._objectMainGradeIcon = new GameObject[2];
			for (int i = 0; i < 2; i++)
			{
				_slots._iconParent[i] = Child(_slots.gameObject, "Slot" + i, true).transform;
				// An empty slot's tap reports its slot (1, 2) to the panel, as its rune icon's does.
				IconSelectTrigger _empty = Add<IconSelectTrigger>(Child(_slots.gameObject, "EmptySlot" + i, false));
				typeof(IconSelectTrigger).GetField("_uniqueIndex", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(_empty, (uint)(i + 1));
				typeof(IconSelectTrigger).GetField("_objectEventTrigger", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(_empty, _slots.gameObject);
				_slots._objectEmptySlot[i] = _empty.gameObject;
				_slots._objectSlotName[i] = Child(_slots.gameObject, "SlotName" + i, false);
				Labels(_slots._objectSlotName[i]);
				_slots._objectSlotName[i].SetActive(false);
				_slots._objectMainGradeIcon[i] = RuneGradeIcon(Child(_slots.gameObject, "MainGradeIcon" + i, false)).gameObject;
			}
			// Each slot's random option icons, one for each of a rune's three random options (the sub code's digits).
			_slots._objectSubGradeIconSlot1 = new GameObject[3];
			_slots._objectSubGradeIconSlot2 = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				_slots._objectSubGradeIconSlot1[i] = RuneSubGradeIcon(Child(_slots.gameObject, "SubGradeIcon0" + i, false)).gameObject;
				_slots._objectSubGradeIconSlot2[i] = RuneSubGradeIcon(Child(_slots.gameObject, "SubGradeIcon1" + i, false)).gameObject;
			}
			Fill(_slots);
			Add<FadeEffectRecursive>(_slots.gameObject);

			CharSetInfoMation _set = Add<CharSetInfoMation>(_abillty._objectCharSetInfo);
			_set._objectSetCharIcon = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				CharDisplayIconItem _member = AddChild<CharDisplayIconItem>(_set.gameObject, "SetChar" + i, false);
				Sprites(_member._objectCharIcon);
				_set._objectSetCharIcon[i] = _member.gameObject;
			}
			_set._objectSetEffectTooltip = AddChild<DeckSetTooltip>(s_modals, "CardSetEffectTooltip", false).gameObject;
			Fill(_set);
			Add<FadeEffectRecursive>(_set.gameObject);

			GameObject _panel = ScrollPanel(_cardObject, "AbilltyPanel", UIScrollView.Movement.Vertical);
			PanelSlideMove _slide = Add<PanelSlideMove>(_cardObject);
			_slide._transformMove = _panel.transform;
			_slide._uiPanel = _panel.GetComponent<UIPanel>();
			_slide._uiScrollView = _panel.GetComponent<UIScrollView>();
			_slide._slideList = new[] { 0f, 300f, 600f, 900f, 1200f, 1500f };
			_slide._slideSeconds = 0.2f;
			for (int i = 0; i < _slide._slideList.Length; i++)
			{
				ScrollTabIndexButton _tab = AddChild<ScrollTabIndexButton>(_cardObject, "ScrollTab" + i, true);
				_tab._objectParent = _cardObject;
				_tab._scrollTabIndex = i;
			}

			// Evolution's and awakening's target icons (the character now and after), each making its character icon, and material slots.
			GrowthWindow _grow = s_modals.transform.Find("CharGrowWindow - Modal").GetComponent<GrowthWindow>();
			foreach (GrowthWindowType _type in new[] { GrowthWindowType.GWT_EVOLUTION, GrowthWindowType.GWT_AWAKEN })
			{
				CharEvolutionContain _evolution = _grow._objectContainList[(int)_type].GetComponent<CharEvolutionContain>();
				// The target icon takes its row (SetEventTrigger) at the contain's Awake, so it stands active, as the next one's the contain shows.
				Activate(_evolution._targetIconObject.AddComponent<CharEvolutionTargetIcon>());
				_evolution._targetIconNextObject.AddComponent<CharEvolutionTargetIcon>();
				// Its material slots (a character's materials, one to four), as the growth rows' (CharacterGrowStuffIcon).
				_evolution._objectStuffIconList = new GameObject[4];
				for (int i = 0; i < 4; i++)
				{
					CharacterGrowStuffIcon _stuff = Fill(Add<CharacterGrowStuffIcon>(Child(_evolution.gameObject, "StuffIcon" + i, false)));
					Labels(_stuff._objectExp);
					_stuff._objectExp.SetActive(false);
					_evolution._objectStuffIconList[i] = _stuff.gameObject;
				}
			}
			// The skill transmission's four slots (the giver and the receiver, before and after), each making its character icon.
			CharSkillTransmissionContaion _transmission = _grow.transform.Find("SkillTransmissionContain").GetComponent<CharSkillTransmissionContaion>();
			foreach (GameObject _item in new[] { _transmission._objectTransferCharItem, _transmission._objectReciverCharItem, _transmission._objectTransferAfterCharItem, _transmission._objectReciverAfterCharItem })
			{
				Labels(Fill(_item.AddComponent<CharSkillTransmissionItem>())._objectDeckStateLabel);
				_item.GetComponent<CharSkillTransmissionItem>()._objectDeckStateLabel.SetActive(false);
			}
		}
	}
}

// Small helpers the scene builders share: scene roots and children, components, and Fill, which does
// what a scene file would: gives a script's unset object fields plain objects of the stand-in (a child
// with the field's engine or UI component), its unset arrays, lists and strings empty values, and its
// serializable plain classes an instance, as Unity's serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static class Kit
	{
		/// <summary>A scene root, inactive until its scripts' fields are set (as a loaded scene's are before Awake).</summary>
		public static GameObject Root(string _name)
		{
			GameObject _object = new GameObject(_name);
			_object.SetActive(false);
			return _object;
		}

		public static GameObject Child(GameObject _parent, string _name, bool _active)
		{
			GameObject _object = new GameObject(_name);
			_object.transform.SetParent(_parent.transform, false);
			_object.SetActive(_active);
			return _object;
		}

		public static T Add<T>(GameObject _object) where T : Component
		{
			T _component = _object.AddComponent<T>();
			EventTrigger(_object);
			return _component;
		}

		/// <summary>
		/// A modal window's ModalWindow sends OnMoveScreenIn/OnMoveScreenOut to its _objectEventTrigger: as a saved window's,
		/// that is the window itself where one of its own scripts answers them (whichever of the two is added first).
		/// </summary>
		static void EventTrigger(GameObject _object)
		{
			ModalWindow _modal = _object.GetComponent<ModalWindow>();
			if (_modal == null || _modal._objectEventTrigger != null)
			{
				return;
			}
			foreach (MonoBehaviour _script in _object.GetComponents<MonoBehaviour>())
			{
				Type _type = _script.GetType();
				BindingFlags _flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				if (_type.GetMethod("OnMoveScreenIn", _flags, null, Type.EmptyTypes, null) != null || _type.GetMethod("OnMoveScreenOut", _flags, null, Type.EmptyTypes, null) != null)
				{
					_modal._objectEventTrigger = _object;
				}
			}
		}

		/// <summary>A character's name colours by grow type, as its stars': silver's white, gold and violet.</summary>
		public static readonly Color NameNormal = Color.white;
		public static readonly Color NameAwake = new Color(1f, 0.8f, 0.2f);
		public static readonly Color NameAwakenComplete = new Color(0.7f, 0.4f, 1f);

		/// <summary>Name colours by star (1-7, read as star - 1): the grow type's colour for each.</summary>
		public static Color[] NameColors(Color _color)
		{
			return new[] { _color, _color, _color, _color, _color, _color, _color };
		}

		/// <summary>The type names by character type (1-4: attack, defence, magic, recovery; read as type - 1), as the cards show them, and their colours.</summary>
		public static readonly string[] TypeNames = { "Attack", "Defence", "Magic", "Recovery" };
		public static readonly Color[] TypeColors = { new Color(0.9f, 0.2f, 0.2f), new Color(0.2f, 0.5f, 0.9f), new Color(0.6f, 0.3f, 0.9f), new Color(0.2f, 0.8f, 0.3f) };

		/// <summary>
		/// A character viewer's view (CharacterViewer._objectView): the CharDisplay that names the character, with its two
		/// equipment slots and their effects, its card image and type background; its colours by star (1-7) and type names
		/// and colours by type (1-4) are read as value - 1.
		/// </summary>
		public static CharDisplay ViewerDisplay(CharacterViewer _viewer)
		{
			CharDisplay _display = Add<CharDisplay>(_viewer._objectView);
			_display._objectCharacterViewer = _viewer.gameObject;
			_display._colorNormalChar = NameColors(NameNormal);
			_display._colorAwakeChar = NameColors(NameAwake);
			_display._colorAwakenCompletChar = NameColors(NameAwakenComplete);
			_display._typeNameColor = TypeColors;
			_display._stringTypeName = TypeNames;
			_display._objectEquipSlots = new[] { Child(_viewer._objectView, "EquipSlot0", true), Child(_viewer._objectView, "EquipSlot1", true) };
			_display._objectSlotEffect = new[] { Child(_viewer._objectView, "SlotEffect0", false), Child(_viewer._objectView, "SlotEffect1", false) };
			Fill(_display);
			Sprites(_display._objectCharacter, _display._objectCharTypeBack);
			return _display;
		}

		/// <summary>
		/// Gives the empty entries of the arrays that a script's code sizes itself (new GameObject[2], new UILabel[2], ...) plain
		/// values, as Fill gives its unset fields (a child named after the field and the entry's place), then fills the script.
		/// A GameObject entry is an inactive child, as Fill's; the script's code shows the rows it uses.
		/// </summary>
		public static T FillArrays<T>(T _script, int _length = 0) where T : Component
		{
			foreach (FieldInfo _field in _script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				// With a _length, the arrays it leaves unsized (a saved prefab's rows) take that many entries.
				if (_length > 0 && _field.FieldType.IsArray && !(_field.GetValue(_script) is Array _sized && _sized.Length > 0))
				{
					_field.SetValue(_script, Array.CreateInstance(_field.FieldType.GetElementType(), _length));
				}
				if (_field.FieldType.IsArray && _field.GetValue(_script) is Array _array)
				{
					for (int i = 0; i < _array.Length; ++i)
					{
						if (_array.GetValue(i) == null)
						{
							_array.SetValue(PlainValue(_script.gameObject, _field.Name + i, _field.FieldType.GetElementType()), i);
						}
					}
				}
			}
			return Fill(_script);
		}

		/// <summary>
		/// A rune's grade icon (EquipMainGradeIcon): its image and grade name by grade (1-7, read as grade - 1): the sprite
		/// "GUI1*rune_grade" and the grade, the name text 79401-79407.
		/// </summary>
		public static EquipMainGradeIcon RuneGradeIcon(GameObject _object)
		{
			EquipMainGradeIcon _icon = Fill(Add<EquipMainGradeIcon>(_object));
			Sprites(_icon._objectIcon);
			_icon._spritePathGrade = new string[7];
			_icon._localCodeGrade = new int[7];
			_icon._colorGrade = new Color[7];
			for (int i = 0; i < 7; ++i)
			{
				_icon._spritePathGrade[i] = "GUI1*rune_grade" + (i + 1);
				_icon._localCodeGrade[i] = 79401 + i;
				_icon._colorGrade[i] = Color.white;
			}
			return _icon;
		}

		/// <summary>
		/// A rune's random option grade icon (EquipSubGradeSimpleIcon): its image by option grade (0-10), or the lock with its
		/// unlock level.
		/// </summary>
		public static EquipSubGradeSimpleIcon RuneSubGradeIcon(GameObject _object)
		{
			EquipSubGradeSimpleIcon _icon = Fill(Add<EquipSubGradeSimpleIcon>(_object));
			Sprites(_icon._objectIcon);
			Labels(_icon._objectLockText);
			_icon._spritePathGrade = Array.ConvertAll(new string[11], _path => "GUI1*rune_option_grade");
			return _icon;
		}

		/// <summary>
		/// A rune window's random option slot (EquipSubGradeIcon: the upgrade's and smelting's rows and their effects'): its
		/// image by option grade (0-10), or the lock with its unlock level; its tap's popup of the option's two stats.
		/// </summary>
		public static EquipSubGradeIcon RuneOptionIcon(GameObject _object)
		{
			EquipSubGradeIcon _icon = FillArrays(Add<EquipSubGradeIcon>(_object));
			Sprites(_icon._objectIcon);
			_icon._spritePathGrade = Array.ConvertAll(new string[11], _path => "GUI1*rune_option_grade");
			return _icon;
		}

		/// <summary>
		/// A rune's stats (EquipmentStat: the viewer's and the tooltip's): its two main options and up to three sub lines (rows
		/// of five), its grade icon and its three random option grades, the main rows' labels sorted.
		/// </summary>
		public static EquipmentStat RuneStat(GameObject _object)
		{
			EquipmentStat _stat = FillArrays(Add<EquipmentStat>(_object));
			Fill(Add<ChildLabelSort>(_stat._objectMainSort));
			_stat._objectMainGradeIcon = RuneGradeIcon(_stat._objectMainGradeIcon).gameObject;
			Array.ForEach(_stat._objectRandomOption, _option => RuneSubGradeIcon(_option));
			_object.SetActive(true);
			return _stat;
		}

		/// <summary>
		/// A number drawn in digit sprites (tk2dSpriteNumber: a battle piece's cost and turn order): _digits sprites, each taking
		/// the sprite "num" and its digit.
		/// </summary>
		public static tk2dSpriteNumber SpriteNumber(GameObject _object, int _digits)
		{
			tk2dSpriteNumber _number = Add<tk2dSpriteNumber>(_object);
			_number._textureName = "num";
			_number._numberList = new GameObject[_digits];
			for (int i = 0; i < _digits; ++i)
			{
				_number._numberList[i] = Child(_object, "Digit" + i, false);
				Sprites(_number._numberList[i]);
			}
			return Fill(_number);
		}

		/// <summary>A soul item's stats (SoulItemStat: the viewer's and the tooltip's): its two stat rows, sorted.</summary>
		public static SoulItemStat SoulItemStat(GameObject _object)
		{
			SoulItemStat _stat = FillArrays(Add<SoulItemStat>(_object));
			Fill(Add<ChildLabelSort>(_stat._objectMainSort));
			_object.SetActive(true);
			return _stat;
		}

		/// <summary>A soul item's info (SoulItemInfo: the rows' and the viewer's): level, name, character and exp rate, sorted.</summary>
		public static SoulItemInfo SoulItemInfo(GameObject _object)
		{
			SoulItemInfo _info = Fill(Add<SoulItemInfo>(_object));
			Fill(Add<ChildLabelSort>(_object));
			return _info;
		}

		/// <summary>A child of _parent carrying T (filled), active or not.</summary>
		public static T AddChild<T>(GameObject _parent, string _name, bool _active) where T : Component
		{
			return Fill(Add<T>(Child(_parent, _name, _active)));
		}

		/// <summary>Labels that take their texts (SetText) as the shop's do: each active, with its UILabel and nguiTextChanger.</summary>
		public static void Labels(params GameObject[] _labels)
		{
			foreach (GameObject _label in _labels)
			{
				Add<nguiTextChanger>(_label)._uiLabel = Add<UILabel>(_label);
				_label.SetActive(true);
			}
		}

		/// <summary>
		/// A label button that takes its state (SetButtonEnable) and text (SetText): a label (as Labels) with a ButtonEnable
		/// that colours it, grey while disabled.
		/// </summary>
		public static ButtonEnable LabelButton(GameObject _button)
		{
			Labels(_button);
			ButtonEnable _enable = Add<ButtonEnable>(_button);
			_enable._labelButton = _button.GetComponent<UILabel>();
			_enable.buttonLabelDisableColorTop = _enable.buttonLabelDisableColorBot = Color.gray;
			return _enable;
		}

		/// <summary>
		/// A button the player taps: active, with its collider and the UIButton whose tap calls _handler on _target (as a saved
		/// button's click list does).
		/// </summary>
		public static GameObject Tap(GameObject _button, MonoBehaviour _target, string _handler)
		{
			Add<BoxCollider>(_button);
			Add<UIButton>(_button).onClick.Add(new EventDelegate(_target, _handler));
			_button.SetActive(true);
			return _button;
		}

		/// <summary>
		/// A tapped button (as Tap) that takes its state: a ButtonEnable (SetButtonEnable, SetWidgetColor, SetColliderEnable)
		/// whose collider is the button's, so that a disabled one takes no tap.
		/// </summary>
		public static ButtonEnable TapButton(GameObject _button, MonoBehaviour _target, string _handler)
		{
			Tap(_button, _target, _handler);
			ButtonEnable _enable = Add<ButtonEnable>(_button);
			_enable._collider = _button.GetComponent<BoxCollider>();
			return _enable;
		}

		/// <summary>A tapped label button (as Tap) that takes its state (as LabelButton), its collider the button's: a disabled one takes no tap.</summary>
		public static ButtonEnable TapLabelButton(GameObject _button, MonoBehaviour _target, string _handler)
		{
			ButtonEnable _enable = LabelButton(Tap(_button, _target, _handler));
			_enable._collider = _button.GetComponent<BoxCollider>();
			return _enable;
		}

		/// <summary>Sprites that take their images (ChangeSpriteByPath, ChangeSpriteByName): each active, with its UISprite and nguiSpriteChanger.</summary>
		public static void Sprites(params GameObject[] _sprites)
		{
			foreach (GameObject _sprite in _sprites)
			{
				Add<nguiSpriteChanger>(_sprite)._uiSprite = Add<UISprite>(_sprite);
				_sprite.SetActive(true);
			}
		}

		/// <summary>An NPC's place that takes its NPC by prefab name (QusetNpcController: SetNpc), active.</summary>
		public static QusetNpcController QuestNpc(GameObject _object)
		{
			_object.SetActive(true);
			return Add<QusetNpcController>(_object);
		}

		/// <summary>A package window's NPC (PackageWindowBase: _npcName shown on _objectNpc as it opens): the guide npc1_6.</summary>
		public static void PackageNpc(PackageWindowBase _window)
		{
			_window._npcName = "npc1_6";
			QuestNpc(_window._objectNpc);
		}

		/// <summary>
		/// An NPC's place that slides its NPC in (LobbyNpcController: ShowNpc, StopTalkNpc), as the lobby's: the guide npc1_6 by
		/// default, in and out in 0.3 s.
		/// </summary>
		public static LobbyNpcController NpcViewer(GameObject _object)
		{
			LobbyNpcController _npc = Add<LobbyNpcController>(_object);
			_npc._defaultNpc = "npc1_6";
			_npc._inDuration = _npc._outDuration = 0.3f;
			return _npc;
		}

		public static void Activate(Component _component)
		{
			_component.gameObject.SetActive(true);
		}

		/// <summary>
		/// Gives each unset serialized field of the script (public, or marked SerializeField) a plain
		/// value: a GameObject field an inactive child named after the field, a Transform field an
		/// active child's transform, an engine or UI component field an active child carrying that
		/// component; arrays, lists and strings empty. Game scripts in fields are left to the caller.
		/// </summary>
		public static T Fill<T>(T _script) where T : Component
		{
			// A list script's rows are the children of its object (UIWrapContent takes every child), so its
			// other objects stand beside it, as the panel and window of a saved scene do.
			GameObject _holder = _script.gameObject;
			if (IsList(_script.GetType()) && _holder.transform.parent != null)
			{
				_holder = _holder.transform.parent.gameObject;
			}
			for (Type _type = _script.GetType(); _type != null && _type != typeof(MonoBehaviour); _type = _type.BaseType)
			{
				foreach (FieldInfo _field in _type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((!_field.IsPublic && _field.GetCustomAttribute<SerializeField>() == null) || _field.IsInitOnly || _field.GetCustomAttribute<NonSerializedAttribute>() != null)
					{
						continue;
					}
					object _value = _field.GetValue(_script);
					if (_value != null && !(_value is UnityEngine.Object && (UnityEngine.Object)_value == null))
					{
						continue;
					}
					object _plain = PlainValue(_holder, _field.Name, _field.FieldType);
					if (_plain != null)
					{
						_field.SetValue(_script, _plain);
					}
				}
			}
			return _script;
		}

		/// <summary>A script that keeps a UIWrapContent: its object's children are the list's rows.</summary>
		static bool IsList(Type _type)
		{
			for (; _type != null && _type != typeof(MonoBehaviour); _type = _type.BaseType)
			{
				foreach (FieldInfo _field in _type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (_field.FieldType == typeof(UIWrapContent))
					{
						return true;
					}
				}
			}
			return false;
		}

		static object PlainValue(GameObject _owner, string _name, Type _type)
		{
			if (_type == typeof(string))
			{
				return string.Empty;
			}
			if (_type.IsArray)
			{
				return Array.CreateInstance(_type.GetElementType(), 0);
			}
			if (_type.IsGenericType && _type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return Activator.CreateInstance(_type);
			}
			if (_type == typeof(GameObject))
			{
				return Child(_owner, _name, false);
			}
			if (_type == typeof(Transform))
			{
				return Child(_owner, _name, true).transform;
			}
			if (IsPlainComponent(_type))
			{
				Type _concrete = _type == typeof(Collider) ? typeof(BoxCollider) : _type;
				return Child(_owner, _name, true).AddComponent(_concrete);
			}
			// A serializable plain class of the game's: Unity's serializer gives the field an instance.
			if (_type.Assembly == typeof(WindowManagerValue).Assembly && _type.IsClass && _type.IsSerializable && !_type.IsGenericType
				&& !typeof(UnityEngine.Object).IsAssignableFrom(_type) && _type.GetConstructor(Type.EmptyTypes) != null)
			{
				return Activator.CreateInstance(_type);
			}
			return null;
		}

		static readonly Type[] s_uiTypes = { typeof(UIPanel), typeof(UIButton), typeof(UIButtonColor), typeof(UIButtonScale), typeof(UIScrollView), typeof(UIWrapContent),
			typeof(UIToggle), typeof(UISlider), typeof(UIProgressBar), typeof(UIInput), typeof(UICamera), typeof(UIRoot) };

		/// <summary>Engine and UI-library components (the stand-ins'), not the game's own scripts.</summary>
		static bool IsPlainComponent(Type _type)
		{
			if (!typeof(Component).IsAssignableFrom(_type) || (_type.IsAbstract && _type != typeof(Collider)))
			{
				return false;
			}
			return _type.Assembly == typeof(GameObject).Assembly || typeof(UIWidget).IsAssignableFrom(_type) || Array.IndexOf(s_uiTypes, _type) >= 0
				|| _type.Name.StartsWith("tk2d", StringComparison.Ordinal);
		}
	}
}

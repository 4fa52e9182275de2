/*
 * Shows the detail panel for one soul item: its icon, info, stats, type and the character it
 * belongs to. Three entry points differ only in where the item comes from: an inventory index, an
 * item-and-level pair, or a small-menu card. Each sets _soulItemBasic plus either _invenBasic or
 * _templevel, then calls CreateWindow. CreateWindow takes the level from the inventory entry when
 * there is one, otherwise from _templevel, and pushes item and level to each child panel by
 * message.
 */
using UnityEngine;

public class SoulItemViewer : MonoBehaviour
{
	public GameObject _objectSoulItemSmallMenu;
	public Transform _objectItemParent;
	public GameObject _objectCharIcon;
	public GameObject _objectSoulItemInfo;
	public GameObject _objectStat;
	public GameObject _objectTypeInfo;
	public Vector3 _iconBackgroundScale;

	private GameObject _objectIcon;
	/// <summary>
	/// Index of the inventory entry last shown; 0 when the item came from another source.
	/// </summary>
	private uint _invenIndex;
	/// <summary>
	/// Level used when no inventory entry is set.
	/// </summary>
	private int _templevel;
	private SoulItemBasic _soulItemBasic;
	private CharInvenBasic _charInvenBasic;
	private SoulItemInvenBasic _invenBasic;

	private void OnDisable()
	{
		_invenIndex = 0;
		_templevel = 0;
		_soulItemBasic = null;
		_charInvenBasic = null;
	}

	private void OnDestroy()
	{
		StopAllCoroutines();
	}

	private void SetSoulItemInvenIndex(uint _index)
	{
		_charInvenBasic = null;
		_invenBasic = SoulItemInvenManager.GetSoulItemInvenByIndex(_index);
		if (_invenBasic == null)
		{
			GameUtil.Log("SoulItemViewer SoulItemInvenBasic == null : " + _invenIndex);
		}
		else
		{
			// Same entry with the same basic data already shown: nothing is rebuilt.
			if (_invenIndex == _index && _soulItemBasic == _invenBasic.GetBasic())
				return;
			_invenIndex = _index;
			_soulItemBasic = _invenBasic.GetBasic();
			if (_soulItemBasic == null)
			{
				GameUtil.Log("SoulItemViewer SoulItemBasic == null : " + _invenBasic.GetCode());
				return;
			}
			_objectSoulItemSmallMenu.SetActive(false);
			CreateWindow();
		}
	}

	private void SetSoulItemExtendData(SoulItemExtendsData _data)
	{
		_invenIndex = 0;
		_soulItemBasic = _data.GetBasic();
		_templevel = _data.GetLevel();
		_charInvenBasic = null;
		_invenBasic = null;
		_objectSoulItemSmallMenu.SetActive(false);
		CreateWindow();
	}

	private void SetSoulItemBasicBySmallMenu(ViewerCardInfo _viewerInfo)
	{
		_objectSoulItemSmallMenu.SetActive(false);
		_charInvenBasic = null;
		_invenBasic = null;
		_invenIndex = 0;
		// The small menu is shown only when the app's current level is 6; otherwise it stays
		// hidden.
		if (AppMonitor.instance.GetCurrentLevel() == 6)
		{
			_objectSoulItemSmallMenu.SetActive(true);
			_objectSoulItemSmallMenu.SendMessage("SetSmallMenu", _viewerInfo);
		}
		if (_viewerInfo.GetCharInvenIndex() != 0)
		{
			_charInvenBasic = CharInvenManager.GetCharInvenByIndex(_viewerInfo.GetCharInvenIndex());
		}
		// Source priority: another inventory entry, then an encoded code, then a slot on the
		// character. If none applies, _soulItemBasic and _templevel keep their earlier values.
		if (_viewerInfo.GetOtherInvenIndex() != 0)
		{
			_invenBasic = SoulItemInvenManager.GetTotalSoulItemInvenByIndex(_viewerInfo.GetOtherInvenIndex());
			_soulItemBasic = _invenBasic.GetBasic();
		}
		else if (_viewerInfo.GetCode() != 0)
		{
			// The code packs item and level as code*100+level, e.g. 123405 gives item 1234 at
			// level 5.
			int _code = _viewerInfo.GetCode() / 100;
			_templevel = _viewerInfo.GetCode() % 100;
			_soulItemBasic = SoulItemInfoData.GetSoulItemBasicByCode(_code);
		}
		else if (_charInvenBasic != null)
		{
			// Count picks the character's slot: 1 and 2 map to those slots, any other value to
			// slot 3.
			if (_viewerInfo.GetCount() == 1)
			{
				_soulItemBasic = _charInvenBasic.GetSoulItem1().GetBasic();
				_templevel = _charInvenBasic.GetSoulItem1().GetLevel();
			}
			else if (_viewerInfo.GetCount() == 2)
			{
				_soulItemBasic = _charInvenBasic.GetSoulItem2().GetBasic();
				_templevel = _charInvenBasic.GetSoulItem2().GetLevel();
			}
			else
			{
				_soulItemBasic = _charInvenBasic.GetSoulItem3().GetBasic();
				_templevel = _charInvenBasic.GetSoulItem3().GetLevel();
			}
		}
		CreateWindow();
	}

	private void CreateWindow()
	{
		if (_soulItemBasic == null)
		{
			GameUtil.Log("SoulItemViewer _soulItemBasic == null");
		}
		else
		{
			CreateIcon();
			int _level = 0;
			if (_invenBasic != null)
			{
				_objectSoulItemInfo.SendMessage("SetSoulItemInfoByInven", _invenBasic);
				_level = _invenBasic.GetLevel();
			}
			else
			{
				_level = _templevel;
				_objectSoulItemInfo.SendMessage("SetSoulItemByExtendBasic", new SoulItemExtendsData(_soulItemBasic, _level));
			}
			// If no growth data exists for this level, a message box names the growth code and
			// level, and the stat panel is still sent the lookup result.
			SoulItemGrowthBasic growthBasicByLevel = _soulItemBasic.GetGrowthBasicByLevel(_level);
			if (growthBasicByLevel == null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData("장비 성장 정보 찾기 실패 : " + _soulItemBasic._growthCode + " _level : " + _level, null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			_objectStat.SendMessage("SetSoulItemStatInfo", growthBasicByLevel);
			_objectTypeInfo.SendMessage("SetSoulItemBasic", _soulItemBasic);
			if (_soulItemBasic != null)
			{
				_objectIcon.SetActive(value: true);
				_objectIcon.SendMessage("SetSoulItemExtendsData", new SoulItemExtendsData(_soulItemBasic, _level));
				_objectIcon.SendMessage("SetBackGoundSacle", _iconBackgroundScale);
			}
			CharBasic charBasicByUniqueCode = CharInfoData.GetCharBasicByUniqueCode(_soulItemBasic._charUniqueCode);
			// Hidden first so an earlier character's portrait never stays up when the lookup
			// fails.
			_objectCharIcon.SetActive(value: false);
			if (charBasicByUniqueCode == null)
			{
				if ((bool)FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData("NotFound Xml CharBasic : unicode = " + _soulItemBasic._charUniqueCode, null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
			}
			else
			{
				_objectCharIcon.SetActive(value: true);
				// Uses the icon image of the first design entry.
				_objectCharIcon.SendMessage("ChangeSpriteByPath", charBasicByUniqueCode.GetCharDesignBasic(0)._uiIconImageName);
			}
		}
	}

	/// <summary>
	/// Creates the icon once, with its collider off, and hides it on every call; CreateWindow shows
	/// it again after sending fresh data.
	/// </summary>
	private void CreateIcon()
	{
		if (_objectIcon == null)
		{
			_objectIcon = Object.Instantiate((Resources.Load("Prefabs/Icon/SoulItemIcon", typeof(GameObject)) as GameObject), Vector3.zero, Quaternion.identity);
			Transform iconTransform = _objectIcon.transform;
			iconTransform.parent = _objectItemParent;
			iconTransform.localPosition = Vector3.zero;
			iconTransform.localScale = Vector3.one;
			_objectIcon.SendMessage("OnColliderEnabled", false);
		}
		_objectIcon.SetActive(value: false);
	}
}

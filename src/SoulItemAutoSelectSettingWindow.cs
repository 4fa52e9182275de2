/*
 * Lets the player choose which of four options automatic material selection uses and how many
 * items it may pick. On enable it loads the shared auto-select data and redraws the count and all
 * four option buttons; each click changes that data in place and redraws. OK saves only when at
 * least one option is on.
 */
using UnityEngine;

public class SoulItemAutoSelectSettingWindow : MonoBehaviour
{
	public GameObject _objectlevelupTargetItemList;
	public UILabel _labelCurrentOptionCount;
	public GameObject _objectMinusButton;
	public GameObject _objectPlusButton;
	/// <summary>
	/// Both arrays are indexed by the option type cast to int, so they need one entry per type, in
	/// order 0 to 3.
	/// </summary>
	public GameObject[] _objectOptionType = new GameObject[4];
	public UILabel[] _labelOptionType = new UILabel[4];
	public Color _disableTop;
	public Color _disableBot;
	public Color _normalTop;
	public Color _normalBot;
	/// <summary>
	/// Step applied to the limit count per minus or plus click.
	/// </summary>
	public int _count = 1;
	private SoulItemAutoSelectData _soulItemAutoSelectData;

	private void OnEnable()
	{
		_soulItemAutoSelectData = SoulItemInfoData.GetAutoSelectInfoData();
		UpdateCount();
		for (int i = 0; i < 4; i++)
		{
			SetButtonState((SoulItemStuffAutoSelectOptionType)i);
		}
	}

	public void OnClickOk()
	{
		if (_soulItemAutoSelectData != null)
		{
			bool hasOption = false;
			for (int i = 0; i < 4; i++)
			{
				if (_soulItemAutoSelectData.IsOption((SoulItemStuffAutoSelectOptionType)i))
				{
					hasOption = true;
				}
			}
			// With no option on, a message box appears and the window stays open without saving.
			if (!hasOption)
			{
				if ((bool)FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6731), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return;
			}
			_soulItemAutoSelectData.SaveData();
			// The target list is told to re-pick only while it is shown in the hierarchy.
			if (_objectlevelupTargetItemList.activeInHierarchy)
			{
				_objectlevelupTargetItemList.SendMessage("OnChangeAutoSelectSetting");
			}
		}
		// Also reached when no data was loaded, so the window still closes.
		base.gameObject.SendMessage("OnClose");
	}

	public void OnClickOption1()
	{
		SetChangeButtonState(SoulItemStuffAutoSelectOptionType.SSASOT_OP1);
		SetButtonState(SoulItemStuffAutoSelectOptionType.SSASOT_OP1);
	}

	public void OnClickOption2()
	{
		SetChangeButtonState(SoulItemStuffAutoSelectOptionType.SSASOT_OP2);
		SetButtonState(SoulItemStuffAutoSelectOptionType.SSASOT_OP2);
	}

	public void OnClickOption3()
	{
		SetChangeButtonState(SoulItemStuffAutoSelectOptionType.SSASOT_OP3);
		SetButtonState(SoulItemStuffAutoSelectOptionType.SSASOT_OP3);
	}

	public void OnClickOption4()
	{
		SetChangeButtonState(SoulItemStuffAutoSelectOptionType.SSASOT_OP4);
		SetButtonState(SoulItemStuffAutoSelectOptionType.SSASOT_OP4);
	}

	/// <summary>
	/// Flips the stored option; SetButtonState must follow to redraw it.
	/// </summary>
	private void SetChangeButtonState(SoulItemStuffAutoSelectOptionType _type)
	{
		if (_soulItemAutoSelectData != null)
		{
			_soulItemAutoSelectData.SetOptionValue(_type, !_soulItemAutoSelectData.IsOption(_type));
		}
	}

	private void SetButtonState(SoulItemStuffAutoSelectOptionType _type)
	{
		if (_soulItemAutoSelectData != null)
		{
			// An enabled option gets the normal gradient and a shown marker; a disabled one gets
			// the disabled gradient and a hidden marker.
			if (_soulItemAutoSelectData.IsOption(_type))
			{
				_labelOptionType[(int)_type].gradientTop = _normalTop;
				_labelOptionType[(int)_type].gradientBottom = _normalBot;
			}
			else
			{
				_labelOptionType[(int)_type].gradientTop = _disableTop;
				_labelOptionType[(int)_type].gradientBottom = _disableBot;
			}
			_objectOptionType[(int)_type].SetActive(_soulItemAutoSelectData.IsOption(_type));
		}
	}

	/// <summary>
	/// Button enable states refresh with the count, so a click that reaches a limit greys out that
	/// button at once.
	/// </summary>
	private void UpdateCount()
	{
		_labelCurrentOptionCount.text = _soulItemAutoSelectData.GetLimitCount().ToString();
		_objectMinusButton.SendMessage("SetButtonEnable", _soulItemAutoSelectData.IsAbleMinusCount());
		_objectPlusButton.SendMessage("SetButtonEnable", _soulItemAutoSelectData.IsAblePlusCount());
	}

	/// <summary>
	/// The count is redrawn even when the change is refused.
	/// </summary>
	public void OnClickMinus()
	{
		if (_soulItemAutoSelectData.IsAbleMinusCount())
		{
			_soulItemAutoSelectData.MinusCount(_count);
		}
		UpdateCount();
	}

	public void OnClickPlus()
	{
		if (_soulItemAutoSelectData.IsAblePlusCount())
		{
			_soulItemAutoSelectData.PlusCount(_count);
		}
		UpdateCount();
	}
}

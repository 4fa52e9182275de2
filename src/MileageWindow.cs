/*
 * Shows mileage progress. On Awake, tier icons are placed along a gauge. Each enable refreshes the
 * icon highlights, the reward title and the gauge fill from the player's mileage item count. Both
 * the gauge fill and the icon positions scale against the highest tier's mileage count.
 */
using UnityEngine;
using System.Collections.Generic;

public class MileageWindow : MonoBehaviour {
	public UILabel _labelRewardTitle;
	public UISprite _spriteRewardBack;
	public Collider _colliderReward;
	public Transform _transformGauge;
	public Transform _transformGaugeParent;
	public UIWidget _widgetGaugeBack;
	public UISprite[] _spriteIconList;
	public Transform[] _transformIconList;
	public GameObject[] _objectIconEffectList;
	public UILabel _labelMileageResourceCount;
	public string _useTexture;
	public string _noneUseTexture;
	public Color _useColor;
	public Color _noneUseColor;
	public Color _useTitleColorTop;
	public Color _useTitleColorBottom;
	public Color _noneUseTitleColorTop;
	public Color _noneUseTitleColorBottom;
	public GameObject _objectHelpWindow;

	MileageBasic _rewardMileageBasic;

	void Awake ()
	{
		List<MileageBasic> _mileageBasicList = MileageData.GetMileageList();
		MileageBasic _highMileageBasic = MileageData.GetMileageBasicByHighClass ();

		for(int i=0, iMax = _mileageBasicList.Count; i < iMax; ++i)
		{
			if(i < _transformIconList.Length)
			{
				Vector3 _pos = _transformIconList[i].localPosition;
				// Each icon sits at its share of the highest tier. For example, 50 of 200 on a
				// 400-wide gauge places it 100 to the right of the gauge parent.
				float _valueX = (float)_mileageBasicList[i]._mileageCount / (float)_highMileageBasic._mileageCount;
				_pos.x = _transformGaugeParent.localPosition.x + _widgetGaugeBack.width * _valueX;
				_transformIconList[i].localPosition = _pos;
			}
		}
	}

	void OnEnable ()
	{
		UpdateMileage ();
	}

	void UpdateMileage ()
	{
		List<MileageBasic> _mileageBasicList = MileageData.GetMileageList ();
		MileageBasic _currentMileageBasic = MileageData.GetCurrentMileage();
		MileageBasic _highMileageBasic = MileageData.GetMileageBasicByHighClass ();

		SetIcon (_mileageBasicList, _currentMileageBasic);
		SetReward (_mileageBasicList, _currentMileageBasic);
		SetGauge (_highMileageBasic);
	}

	void SetIcon (List<MileageBasic> _list, MileageBasic _currentBasic)
	{
		for(int i=0, iMax = _list.Count; i < iMax; ++i)
		{
			if(i < _spriteIconList.Length)
			{
				// Compares by reference, so only the list entry returned as current is
				// highlighted.
				if(_currentBasic == _list[i])
				{
					_spriteIconList[i].color = _useColor;
					// _objectIconEffectList is indexed within the sprite list's bound, so it needs
					// at least as many entries as that list.
					_objectIconEffectList[i].SetActive(true);
				}
				else
				{
					_spriteIconList[i].color = _noneUseColor;
					_objectIconEffectList[i].SetActive(false);
				}

				_spriteIconList[i].gameObject.SendMessage("ChangeSpriteByPath", _list[i]._iconName);
			}
		}
	}

	void SetReward (List<MileageBasic> _list, MileageBasic _currentBasic)
	{
		// With no current tier, the first tier's name is shown with the unused texture and the
		// reward collider is turned off. This requires the list to be non-empty.
		if(_currentBasic == null)
		{
			_labelRewardTitle.gradientTop = _noneUseTitleColorTop;
			_labelRewardTitle.gradientBottom = _noneUseTitleColorBottom;
			_labelRewardTitle.text = string.Format("{0} {1}", _list[0]._name, LocalTextData.GetLocalText(2427));
			_spriteRewardBack.spriteName = _noneUseTexture;
			_colliderReward.enabled = false;
		}
		else
		{
			_labelRewardTitle.gradientTop = _useTitleColorTop;
			_labelRewardTitle.gradientBottom = _useTitleColorBottom;
			_labelRewardTitle.text = string.Format("{0} {1}", _currentBasic._name, LocalTextData.GetLocalText(2427));
			_spriteRewardBack.spriteName = _useTexture;
			_colliderReward.enabled = true;
		}
	}

	void SetGauge (MileageBasic _highBasic)
	{
		// A missing inventory entry shows an empty gauge and a count of zero.
		ItemInvenBasic _itemInvenBasic = ItemInvenManager.GetItemInvenByCode (MileageData.GetMileageCode(), 1);

		if(_itemInvenBasic == null)
		{
			_transformGauge.localScale = new Vector3(0.0f, 1.0f, 1.0f);
			_labelMileageResourceCount.text = "0";
		}
		else
		{
			// The fill is capped at 1. For example, 300 against a highest tier of 200 gives a full
			// gauge.
			_transformGauge.localScale = new Vector3(Mathf.Min(1.0f, (float)_itemInvenBasic.GetCount()/(float)_highBasic._mileageCount), 1.0f, 1.0f);
			_labelMileageResourceCount.text = _itemInvenBasic.GetCount().ToString();
		}
	}

	public void OnHelpClick ()
	{
		if(_objectHelpWindow != null)
		{
			_objectHelpWindow.SetActive(true);
		}
	}

	public void OnRewardClick ()
	{
	}

	void OnMsgOk ()
	{
	}

	void OnMsgX ()
	{
	}

	void OnRewardComplete ()
	{
		// Refreshes the window before any message, so it reflects the new state even when no
		// message is shown.
		UpdateMileage ();

		if(_rewardMileageBasic == null)
			return;

		if(FindObjectManager.instance == null)
			return;

		FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText (2433).Replace("@", _rewardMileageBasic._name), null,  MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
	}
}

/*
 * One reward row in the stage window. SetData picks the title text from the condition order and
 * builds the condition text from the term type and value. It then shows the reward box icon with
 * its received marker. The item icon is created from a prefab on first use and gets this row as
 * its event trigger. OnSelectTrigger opens a card viewer for the index it receives.
 */
using UnityEngine;

public class DevilCastleRewardInfoItem : MonoBehaviour {

	public GameObject _objectTitle;
	public GameObject _objectCondition;
	public GameObject _objectGetIcon;

	public Transform _transformRewardIcon;

	private GameObject _objectItemIcon;
	
	private void SetData(DevilCastleRewardData _rewardData)
	{
		_objectTitle.SendMessage("SetText", LocalTextData.GetLocalText(GetLocalTextCodeByConditionOrder(_rewardData._conditionOrder)));
		_objectCondition.SendMessage("SetText", DevilCastleManager.GetSpecialTermsText(_rewardData._conditionType, 
		                                                                               _rewardData._conditionValue, 
		                                                                               DevilCastleData.GetSpecialTermsHelpTextCodeByType(_rewardData._conditionType)));

		SetItemIcon(_rewardData._rewardRandomBoxCode, _rewardData._isGetReward);
	}

	private void SetItemIcon(int _randomBoxCode, bool _isGet)
	{
		// Created only once per row, then reused by later SetData calls.
		if (_objectItemIcon == null) {
			_objectItemIcon = Instantiate(Resources.Load("Prefabs/Icon/ItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			_objectItemIcon.transform.parent = _transformRewardIcon;
			_objectItemIcon.transform.localScale = Vector3.one;
			_objectItemIcon.transform.localPosition = Vector3.zero;
		}

		RandomBoxBasic _randomBoxBasic = RandomBoxData.GetRandomBoxBasic (_randomBoxCode);

		if (_randomBoxBasic == null) {

			// When the box code has no data, the icon is hidden and the received icon keeps its
			// previous state.
			_objectItemIcon.SetActive(false);
			return;
		}

		_objectItemIcon.SetActive (true);
		_objectItemIcon.SendMessage ("SetRandomBoxBasic", _randomBoxBasic);
		_objectItemIcon.SendMessage ("SetEventTrigger", gameObject);
		// The box's index is given as the icon's unique index, so the icon carries the box's
		// identity.
		_objectItemIcon.SendMessage ("SetUniqueIndex", (uint)_randomBoxBasic._index);
		_objectGetIcon.SetActive (_isGet);
	}
	
	private void OnSelectTrigger(uint _index)
	{
		if (FindObjectManager.instance != null) {

			FindObjectManager.instance.SetViewer(new ViewerCardInfo(5, (int)_index, 1, 0, 0, null, null, "OnCompleteClose", false, 0));
		}
	}

	/// <summary>
	/// Maps the four condition orders to text codes. Any other order is logged and gets code 0.
	/// </summary>
	private int GetLocalTextCodeByConditionOrder(DevilCastleConditionOrder _order)
	{
		switch (_order) {

			case DevilCastleConditionOrder.DCCO_DEFAULT:	return 3131;
			case DevilCastleConditionOrder.DCCO_SPECIAL_1:	return 3132;
			case DevilCastleConditionOrder.DCCO_SPECIAL_2:	return 3133;
			case DevilCastleConditionOrder.DCCO_SPECIAL_3:	return 3134;
		}

		GameUtil.Log ("DevilCastleRewardInfoItem - GetLocalTextCodeByConditionOrder Invaild Order " + _order);

		return 0;
	}
}

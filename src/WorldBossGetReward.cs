/*
 * Shows the reward screen for the previous world boss. OnEnable titles it with the boss
 * character's name. SetTotalReward, SetGroupReward and SetMissionReward pass their goods on to
 * child containers. Closing, through either OnClose or the public OnClickClose, asks the trigger
 * object to show the reward viewer and then hides this screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldBossGetReward : MonoBehaviour 
{
	public GameObject _objectTitle;
	public GameObject _objectBackground;

	public GameObject _objectMissionSuccess;
	public GameObject _objectMissionFail;

	public GameObject _objectTotalContain;
	public GameObject _objectGroupContain;
	public GameObject _objectMissionContain;

	private GameObject _objectEventTrigger;

	private void OnEnable()
	{
		WorldBossBasic worldBoss = WorldBossData.GetWorldBossBasic(WorldBossManager.RewardInfo._prevBossCode);
		if (worldBoss == null)
		{
			return;
		}

		CharBasic charBasic = CharInfoData.GetCharBasicByCode(worldBoss._bossCharCode);
		if (charBasic == null)
		{
			return;
		}

		_objectTitle.SendMessage("SetText", charBasic._name);
	}

	private void SetEventTrigger(GameObject _objectEventTrigger)
	{
		this._objectEventTrigger = _objectEventTrigger;
	}

	private void SetTotalReward(List<RandomGoodsBasic> _randomGoodsBasicList)
	{
		_objectTotalContain.SendMessage("SetData", _randomGoodsBasicList);
	}

	private void SetGroupReward(RandomGoodsBasic _randomGoodsBasic)
	{
		// A null group reward leaves the group container untouched.
		if (_randomGoodsBasic == null)
		{
			return;
		}

		_objectGroupContain.SendMessage("SetData", _randomGoodsBasic);
	}

	private void SetMissionReward(RandomGoodsBasic _randomGoodsBasic)
	{
		WorldBossBasic worldBoss = WorldBossData.GetWorldBossBasic(WorldBossManager.RewardInfo._prevBossCode);
		if (worldBoss == null)
		{
			return;
		}

		// A mission reward of type PT_NONE marks a failed mission: the fail banner and info image
		// show, and the mission container switches to its empty state. Any other type shows the
		// success banner with the completion image.
		if (_randomGoodsBasic._type != (int)ProductType.PT_NONE) 
		{
			_objectMissionSuccess.SetActive(true);
			_objectMissionFail.SetActive(false);
			_objectBackground.SendMessage("ChangeSpriteByPath", worldBoss._completeImagePath);
			_objectMissionContain.SendMessage("SetData", _randomGoodsBasic);
		}
		else
		{
			_objectMissionSuccess.SetActive(false);
			_objectMissionFail.SetActive(true);
			_objectBackground.SendMessage("ChangeSpriteByPath", worldBoss._infoImagePath);
			_objectMissionContain.SendMessage("SetEmpty");
		}
	}

	private void OnClose()
	{
		OnClickClose();
	}

	public void OnClickClose()
	{
		if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy == true)
		{
			_objectEventTrigger.SendMessage("ShowRewardViewer");
		}

		this.gameObject.SetActive(false);
	}
}

/*
 * Fills a group-result popup each time it is enabled: a title from the current boss type, the
 * previous total score, the current and previous group icons and texts, then a fade on the
 * container. The confirm button stays hidden until a coroutine has waited _fadeEffectSec. OnClose
 * acts only once that button is visible, so the popup can't be closed before the fade ends.
 * SetEventTrigger stores the object that receives SetLobbyInfo on close.
 */
using UnityEngine;
using System.Collections;

public class WorldBossGroupRefresh : MonoBehaviour 
{
	public GameObject _objectTitle = null;
	public GameObject _objectCurrentGroupText = null;
	public GameObject _objectCurrentGroupIcon = null;
	public GameObject _objectTotalScore = null;
	public GameObject _objectPrevGroupTitle = null;
	public GameObject _objectPrevGroupText = null;
	public GameObject _objectPrevGroupIcon = null;
	public GameObject _objectBottomSort = null;
	public GameObject _objectFadeContainer = null;
	public GameObject _objectConfirmButton = null;

	public float _fadeEffectSec = 0.0f;

	private GameObject _objectEventTrigger = null;
	private WorldBossTypeBasic _worldBossTypeBasic = null;

	private void OnEnable()
	{
		WorldBossBasic _worldBossBasic
			= WorldBossData.GetWorldBossBasic(WorldBossManager.BossInfo.BossCode);
		// If the boss or its type isn't found, nothing is filled, no fade starts and the confirm
		// button is never shown, so OnClose does nothing.
		if(_worldBossBasic == null) {
			return;
		}

		_worldBossTypeBasic = WorldBossData.GetWorldBossTypeBasic(_worldBossBasic._bossType);
		if(_worldBossTypeBasic == null) {
			return;
		}

		_objectTitle.SendMessage("SetText", 
			string.Format("{0} {1}", 
				_worldBossTypeBasic._bossTypeText,
				LocalTextData.GetLocalText(2729)));

		int _totalScore = WorldBossManager.UserInfo.PrevTypePoint;
		_objectTotalScore.SendMessage("SetText", _totalScore.ToString());

		SetCurrentGroupIcon();
		// SetPrevGroupInfo reads _worldBossTypeBasic, so it must run after the lookup above.
		SetPrevGroupInfo();

		_objectFadeContainer.SendMessage("ActiveProcess", _fadeEffectSec);
		StartCoroutine("ShowConfirmButton");
	}	

	/// <summary>
	/// Hides the button again so each new enable starts with it hidden until the fade delay has
	/// passed.
	/// </summary>
	private void OnDisable()
	{
		_objectConfirmButton.SetActive(false);
	}

	private IEnumerator ShowConfirmButton()
	{
		yield return new WaitForSeconds(_fadeEffectSec);

		_objectConfirmButton.SetActive(true);
	}

	private void SetPrevGroupInfo()
	{
		int _prevGroup = WorldBossManager.UserInfo.PrevTypeGroup;

		WorldBossGroupRewardBasic _worldBossGroupRewardBasic
			= WorldBossData.GetWorldBossGroupRewardBasic(_prevGroup);
		if(_worldBossGroupRewardBasic == null) {
			return;
		}
		_objectPrevGroupTitle.SendMessage("SetText", 
			string.Format("{0} {1} {2}", 
				LocalTextData.GetLocalText(326),
				_worldBossTypeBasic._bossTypeText,
				LocalTextData.GetLocalText(2729)));

		_objectPrevGroupText.SendMessage("SetText", WorldBossData.GetWorldBossGroupText(_prevGroup));
		_objectPrevGroupIcon.SendMessage("ChangeSpriteByPath", _worldBossGroupRewardBasic._groupIconPath);
		// Sort is sent only after the previous-group title, text and icon have been set.
		_objectBottomSort.SendMessage("Sort");
	}

	private void SetCurrentGroupIcon()
	{
		int _currentGroup = WorldBossManager.UserInfo.CurrentGroup;

		WorldBossGroupRewardBasic _worldBossGroupRewardBasic 
			= WorldBossData.GetWorldBossGroupRewardBasic(_currentGroup);
		if(_worldBossGroupRewardBasic == null) {
			return;
		}

		_objectCurrentGroupText.SendMessage("SetText", WorldBossData.GetWorldBossGroupText(_currentGroup));
		_objectCurrentGroupIcon.SendMessage("ChangeSpriteByPath", _worldBossGroupRewardBasic._groupIconPath);
	}

	private void SetEventTrigger(GameObject _objectTrigger)
	{
		_objectEventTrigger = _objectTrigger;
	}

	public void OnClose()
	{
		if(_objectConfirmButton.activeInHierarchy == true) {
			if(_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy == true) {
				_objectEventTrigger.SendMessage("SetLobbyInfo");
			}
			gameObject.SetActive(false);
		}
	}
}

/*
 * Fills the reward panel on a territory tile. SetInfo takes the tile's inventory entry and shows
 * one of two layouts. The player's own territory gets a progress gauge, a looted count and a boost
 * icon. Another territory gets the amount that can be looted. The gauge is driven by a coroutine
 * that ticks every 60 seconds, and it is rebuilt after the app resumes.
 */
using System.Collections;
using UnityEngine;

public class TerritorialTileRewardInfo : MonoBehaviour
{
	public GameObject _objectGauge = null;
    public GameObject _objectCompleteIcon = null;
    public GameObject _objectRewardIcon = null;
    public GameObject _objectRewardCount = null;
    public GameObject _objectLootedCount = null;
    public GameObject _objectBoostIcon = null;
    
    private TerritoryInvenBasic _territoryInvenBasic = null;
    private UISprite _spriteGauge = null;

    private void Awake()
    {
        // The gauge sprite is cached once so that SetGauge and ProcessGauge can set its fill.
        _spriteGauge = GameUtil.GetSafeComponent<UISprite>(_objectGauge);
    }

    private void SetInfo(TerritoryInvenBasic _invenBasic)
    {
        if (_invenBasic == null)
            return;

        _territoryInvenBasic = _invenBasic;
     
        SetRewardIcon();

        if (TerritorialManager.IsMyTerritory())
        {
            _objectGauge.SetActive(true);
            _objectRewardCount.SetActive(false);
            // Hidden here, then shown again by SetLootedCount only when something has been looted.
            _objectLootedCount.SetActive(false);

            SetLootedCount();
            SetGauge();
            SetBoostIcon();
        }
        else
        {
            _objectGauge.SetActive(false);
            _objectRewardCount.SetActive(true);
            _objectLootedCount.SetActive(false);

            int _rewardCount = TerritorialData.GetPossibleLootingCount(_territoryInvenBasic, 3);
            SetRewardCount(_rewardCount);
            SetBoostIcon();
        }
    }

    private void SetRewardIcon()
    {
        TerritorialBasicList _basic = TerritorialData.GetBasicList();

        if (_basic == null)
            return;

        ResourcesBasic _rewardBasic = ResourcesData.GetResourcesBasicByCode(_basic._rewardResourceCode);

        // If no resource matches the reward code, the icon is left as it was.
        if (_rewardBasic != null)
        {
            _objectRewardIcon.SetActive(true);
            _objectRewardIcon.SendMessage("ChangeSpriteByPath", _rewardBasic._imageBigIcon);
        }
    }

    private void SetGauge()
    {
        if (_territoryInvenBasic == null)
            return;

        int _completeSec = _territoryInvenBasic.GetCompleteSeconds();

        if (_completeSec > 0)
        {
            _objectCompleteIcon.SetActive(false);
            StartCoroutine("ProcessGauge", _completeSec);
        }
        else
        {
            // With no time left the gauge is full and the complete icon is shown.
            _spriteGauge.fillAmount = 1f;
            _objectCompleteIcon.SetActive(true);
        }
    }

    private void SetRewardCount(int _count)
    {
        _objectRewardCount.SendMessage("SetText", _count.ToString());
    }

    private void SetLootedCount()
    {
        int _count = _territoryInvenBasic.GetLootCount();

        if (_count != 0)
        {
            // Shown as a negative number, so a loot count of 4 reads "-4".
            _count *= -1;
            _objectLootedCount.SetActive(true);
            _objectLootedCount.SendMessage("SetText", _count.ToString());
        }
    }

    private void SetBoostIcon()
    {
        if (_territoryInvenBasic == null)
        {
            return;
        }

        if (_territoryInvenBasic.GetBoostFlag() == false)
        {
            _objectBoostIcon.SetActive(false);
            return;
        }

        // The boost icon shows only while a boost is on and the extraction still has time left.
        if (_territoryInvenBasic.GetCompleteSeconds() <= 0)
        {
            _objectBoostIcon.SetActive(false);
            return;
        }

        _objectBoostIcon.SetActive(true);
    }

	private IEnumerator ProcessGauge(float _completeSec)
	{	
		float _successSeconds = _territoryInvenBasic.GetObjectBasic()._successSeconds;
        // Fill is the fraction done, clamped at 0. With 3600 s total and 900 s left, 1 − 900/3600
        // = 0.75.
        _spriteGauge.fillAmount = Mathf.Max(0f, 1f - (_completeSec / _successSeconds));

        // The inventory entry gets the remaining seconds as this coroutine counts them: once at
        // the start and once each minute.
        _territoryInvenBasic.SetUIRemainCompleteSeconds((int)_completeSec);

		while (true)
		{
			yield return new WaitForSeconds(60f);
            
			_completeSec -= 60f;

            _territoryInvenBasic.SetUIRemainCompleteSeconds((int)_completeSec);

            // The last step can go to 0 or below; the gauge is then set full and the loop ends.
            if (_completeSec <= 0f)
			{
                _spriteGauge.fillAmount = 1f;
                break;
			}

			_spriteGauge.fillAmount = Mathf.Max(0f, 1f - (_completeSec / _successSeconds));
        }
	}
 
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            StopAllCoroutines();
        }
        else
        {
            // On resume only the own-territory layout has a gauge to rebuild, since another
            // territory's panel shows a fixed count.
            if (TerritorialManager.IsMyTerritory() == false)
                return;

            SetGauge();
        }
    }
}

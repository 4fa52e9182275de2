/*
 * Shows network and battery state in a loop that runs while the component is enabled. Between
 * passes it waits ChatInfoData.Data._chatServerPingSeconds of scaled game time. On a carrier
 * network the ping gauge is filled from GetPingPercent, and on a local network only the Wi-Fi
 * object is shown.
 */
using System.Collections;
using UnityEngine;

public class SavingModeDeviceSate : MonoBehaviour 
{
	public UISprite _sprNetWorkIcon;
	public UILabel _labelNetWorkState;
	public UISprite _sprBatteryIcon;
	public UILabel _labelBatteryLevel;

	public GameObject _objectPing;
	public GameObject _objectWifi;

	public GameObject _objectChargeIcon;

	void OnEnable()
	{

		StartCoroutine("ProcessPingCheck");
	}

	void OnDisable()
	{
		StopCoroutine("ProcessPingCheck");
	}

	void SetNetWorkState()
	{
		// When the network is unreachable, neither case matches, so both icons keep their last
		// state.
		switch(Application.internetReachability)
		{
			case NetworkReachability.ReachableViaCarrierDataNetwork:
			{
				_objectPing.SetActive(true);
				_objectWifi.SetActive(false);				
				_sprNetWorkIcon.fillAmount = GetPingPercent(UDPModule.instance.GetPingTime());
			}
			break;
			case NetworkReachability.ReachableViaLocalAreaNetwork:
			{
				_objectPing.SetActive(false);
				_objectWifi.SetActive(true);
			}
			break;			
		}
	}

	float GetPingPercent(int currentping)
	{
		IdleModeData _idleModeData = IdleModeBasic.GetIdleModeDataBasicList();
		int _minPing = _idleModeData._idleModePingMin;
		int _maxPing = _idleModeData._idleModePingMax;
		// Here _maxPing is the good bound and _minPing the bad one. Below _maxPing the gauge is
		// full, above _minPing it is 0.1, and in between it falls linearly. Example: max 100, min
		// 400, ping 250 gives 150 / (300 / 0.9) = 0.45, so the result is 0.55.
		if(currentping < _maxPing)
		{
			return 1.0f;
		}
		if(currentping > _minPing)
		{
			return 0.1f;
		}
		float _currentPingView = ((currentping - _maxPing) / ((_minPing - _maxPing) / 0.9f));

		return 1.0f - _currentPingView;
	}

	IEnumerator ProcessPingCheck()
	{
		while(true)
		{
			SetNetWorkState();
			UpdateBatteryUI();
			yield return new WaitForSeconds(ChatInfoData.Data._chatServerPingSeconds);
		}
	}

	void UpdateBatteryUI()
	{
		float batteryLevel = SystemInfo.batteryLevel;
		_sprBatteryIcon.fillAmount = batteryLevel;
		_labelBatteryLevel.text = (batteryLevel*100.0f).ToString()+"%";
		if(SystemInfo.batteryStatus == BatteryStatus.Charging)
		{
			_objectChargeIcon.SetActive(true);					
		}
		else
		{
			_objectChargeIcon.SetActive(false);
		}
	}
}

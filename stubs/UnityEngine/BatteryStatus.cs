// Part of the stand-in for Unity's engine API (UnityEngine.BatteryStatus).
namespace UnityEngine
{
	public enum BatteryStatus
	{
		Unknown = 0,
		Charging = 1,
		Discharging = 2,
		NotCharging = 3,
		Full = 4,
	}
}

// Part of the stand-in for Unity's engine API (UnityEngine.SystemInfo): plain, no device. Memory is
// this machine's; no battery is known.
using System;

namespace UnityEngine
{
	public static class SystemInfo
	{
		/// <summary>Memory of this machine in megabytes.</summary>
		public static int systemMemorySize
		{
			get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
		}

		/// <summary>No battery is known: -1, as Unity answers where there is none.</summary>
		public static float batteryLevel { get { return -1f; } }
		public static BatteryStatus batteryStatus { get { return BatteryStatus.Unknown; } }
	}
}

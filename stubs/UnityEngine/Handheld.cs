// Part of the stand-in for Unity's engine API (UnityEngine.Handheld): plain, no device.
namespace UnityEngine
{
	public static class Handheld
	{
		/// <summary>Plain: there is nothing to vibrate.</summary>
		public static void Vibrate()
		{
		}
	}
}

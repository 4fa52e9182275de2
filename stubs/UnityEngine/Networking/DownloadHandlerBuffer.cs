// Part of the stand-in for Unity's engine API (UnityEngine.Networking.DownloadHandlerBuffer): keeps the reply in memory.
namespace UnityEngine.Networking
{
	public class DownloadHandlerBuffer : DownloadHandler
	{
	}
}

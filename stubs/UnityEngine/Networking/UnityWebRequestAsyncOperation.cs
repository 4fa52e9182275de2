// Part of the stand-in for Unity's engine API (UnityEngine.Networking.UnityWebRequestAsyncOperation): a sent request.
namespace UnityEngine.Networking
{
	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		internal UnityWebRequestAsyncOperation(UnityWebRequest _request)
		{
			webRequest = _request;
		}

		public UnityWebRequest webRequest { get; private set; }
	}
}

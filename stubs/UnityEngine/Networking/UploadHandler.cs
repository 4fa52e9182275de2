// Part of the stand-in for Unity's engine API (UnityEngine.Networking.UploadHandler): the body of a request.
namespace UnityEngine.Networking
{
	public class UploadHandler
	{
		internal byte[] _data;

		public byte[] data { get { return _data; } }
	}
}

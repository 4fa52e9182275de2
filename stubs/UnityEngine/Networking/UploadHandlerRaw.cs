// Part of the stand-in for Unity's engine API (UnityEngine.Networking.UploadHandlerRaw): sends the bytes given.
namespace UnityEngine.Networking
{
	public class UploadHandlerRaw : UploadHandler
	{
		public UploadHandlerRaw(byte[] _data)
		{
			this._data = _data;
		}
	}
}

// Part of the stand-in for Unity's engine API (UnityEngine.Networking.DownloadHandler): the body of a reply.
using System.Text;

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		internal byte[] _data;

		public byte[] data { get { return _data; } }
		public string text { get { return _data == null ? null : Encoding.UTF8.GetString(_data); } }
	}
}

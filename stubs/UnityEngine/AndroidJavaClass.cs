// Part of the stand-in for Unity's engine API (UnityEngine.AndroidJavaClass): plain, no Android bridge
// (see AndroidJavaObject).
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string _className) : base()
		{
		}
	}
}

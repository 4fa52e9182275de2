// Part of the stand-in for Unity's engine API (UnityEngine.AndroidJavaRunnable): a Java Runnable's body.
namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();
}

// Stands in for the logging helper of the publisher's sign-in and billing SDK (PmangPlus.Unity).
namespace PmangPlus.Unity
{
	public static class PPUtils
	{
		public static void Log(string _message)
		{
			UnityEngine.Debug.Log(_message);
		}
	}
}

// Part of the stand-in for Unity's engine API (UnityEngine.SceneManagement.LoadSceneMode).
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1,
	}
}

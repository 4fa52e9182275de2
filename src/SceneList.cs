/// <summary>
/// Build indexes of the scenes loaded by name here; Login is the login scene, LevelType.LT_LOGIN.
/// </summary>
public enum SceneList
{
	Login = (int)LevelType.LT_LOGIN
}

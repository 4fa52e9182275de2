// Part of the stand-in for Unity's engine API (UnityEngine.SceneManagement.Scene): a loaded scene's handle.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		readonly string _name;
		readonly int _buildIndex;

		internal Scene(string _name, int _buildIndex)
		{
			this._name = _name;
			this._buildIndex = _buildIndex;
		}

		public string name { get { return _name; } }
		public int buildIndex { get { return _name == null ? -1 : _buildIndex; } }
		public bool isLoaded { get { return _name != null; } }
		public bool IsValid() { return _name != null; }
	}
}

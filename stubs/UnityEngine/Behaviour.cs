// Part of the stand-in for Unity's engine API (UnityEngine.Behaviour): a component that can be enabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool _enabled = true;

		/// <summary>Enabling or disabling a script on an active object sends OnEnable/OnDisable.</summary>
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
				{
					return;
				}
				_enabled = value;
				OnEnabledChanged();
			}
		}

		public bool isActiveAndEnabled
		{
			get { return _enabled && _gameObject != null && _gameObject.activeInHierarchy; }
		}

		internal virtual void OnEnabledChanged()
		{
		}
	}
}

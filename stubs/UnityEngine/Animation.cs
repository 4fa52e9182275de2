// Part of the stand-in for Unity's engine API (UnityEngine.Animation, legacy): plain, nothing is posed.
// It keeps its clips by name and plays them on a clock (see AnimationState); with no clip nothing
// plays.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour, IEnumerable
	{
		/// <summary>Not read-only, so Instantiate copies the clips with the component.</summary>
		private List<AnimationState> _states = new List<AnimationState>();

		/// <summary>The default clip, played by Play().</summary>
		public AnimationClip clip { get; set; }

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState state in _states)
				{
					if (state.enabled)
					{
						return true;
					}
				}
				return false;
			}
		}

		public AnimationState this[string _name]
		{
			get
			{
				foreach (AnimationState state in _states)
				{
					if (state.name == _name)
					{
						return state;
					}
				}
				return null;
			}
		}

		public bool Play()
		{
			if (clip == null)
			{
				return false;
			}
			if (this[clip.name] == null)
			{
				AddClip(clip, clip.name);
			}
			return Play(clip.name);
		}

		/// <summary>Plays the named clip and stops the others; a clip already playing goes on from where it is.</summary>
		public bool Play(string _animation)
		{
			AnimationState target = this[_animation];
			if (target == null || !isActiveAndEnabled)
			{
				return false;
			}
			foreach (AnimationState state in _states)
			{
				if (state != target)
				{
					state.Halt();
				}
			}
			if (!target.enabled)
			{
				target.Start();
			}
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState state in _states)
			{
				state.Halt();
			}
		}

		public void Stop(string _name)
		{
			AnimationState state = this[_name];
			if (state != null)
			{
				state.Halt();
			}
		}

		public bool IsPlaying(string _name)
		{
			AnimationState state = this[_name];
			return state != null && state.enabled;
		}

		/// <summary>Plain: there is nothing to pose.</summary>
		public void Sample()
		{
		}

		public AnimationClip GetClip(string _name)
		{
			AnimationState state = this[_name];
			return state != null ? state.clip : null;
		}

		public void AddClip(AnimationClip _clip, string _newName)
		{
			RemoveClip(_newName);
			_states.Add(new AnimationState(_clip, _newName));
		}

		public void RemoveClip(string _clipName)
		{
			_states.RemoveAll(_state => _state.name == _clipName);
		}

		public void RemoveClip(AnimationClip _clip)
		{
			_states.RemoveAll(_state => _state.clip == _clip);
		}

		public IEnumerator GetEnumerator()
		{
			return new List<AnimationState>(_states).GetEnumerator();
		}
	}
}

/*
 * Checks a SceneCreator's timing: it switches its two object lists on its second frame, then, some
 * frames later, sends its black object a full-alpha colour followed by a fade to transparent over
 * 0.2 seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SceneCreatorTests
{
	/// <summary>
	/// Receives the black object's messages and logs each one's alphas and fade seconds as strings,
	/// so their order can be compared.
	/// </summary>
	class MessageRecorder : MonoBehaviour
	{
		public List<string> _messages = new List<string>();

		void SetColor(Color _color)
		{
			_messages.Add("SetColor " + _color.a);
		}

		void StartFadeEffect(ColorFadeData _data)
		{
			_messages.Add("StartFadeEffect " + _data._outColor.a + " " + _data._fadeOutSec);
		}
	}

	[Fact]
	public void SwitchesItsListsAfterOneFrameAndFadesTheBlackHalfASecondLater()
	{
		TestEngine.Reset();
		GameObject _toShow = new GameObject("toShow");
		_toShow.SetActive(false);
		GameObject _toHide = new GameObject("toHide");
		MessageRecorder _black = new GameObject("black").AddComponent<MessageRecorder>();
		SceneCreator _creator = new GameObject("creator").AddComponent<SceneCreator>();
		_creator._objectActiveList = new[] { _toShow };
		_creator._objectActiveInList = new[] { _toHide };
		_creator._objectBlack = _black.gameObject;

		EngineHost.RunFrame();
		Assert.False(_toShow.activeSelf);
		EngineHost.RunFrame();
		Assert.True(_toShow.activeSelf);
		Assert.False(_toHide.activeSelf);

		// Nothing reaches the black object within thirteen more frames; both messages arrive
		// within the next three.
		EngineHost.RunFrames(13);
		Assert.Empty(_black._messages);
		EngineHost.RunFrames(3);
		Assert.Equal(new[] { "SetColor 1", "StartFadeEffect 0 0.2" }, _black._messages);
	}
}

/*
 * Plays one clip by index from a list of named clips on an Animation.
 */
using UnityEngine;

public class TerritoryObjectAnimationPlay : MonoBehaviour {

    public Animation _animation;
    public string[] _animationName;

    /// <summary>
    /// Returns without playing when the index is past the end of the list, the name is empty, or
    /// the Animation has no clip with that name.
    /// </summary>
    private void PlayAnimation(int _animState) {
        if(_animationName.Length < 0 || _animState >= _animationName.Length) {
            return;
        }

        if(string.IsNullOrEmpty(_animationName[_animState])) {
            return;
        }

        if(_animation.GetClip(_animationName[_animState]) == null) {
            return;
        }

        _animation.Play(_animationName[_animState]);
    }

}

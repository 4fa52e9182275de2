/*
 * Plays an emoticon animation and hides the object after the emoticon cool time in seconds; a
 * replay stops the running timer first, so the hide delay restarts from the latest play.
 */
using System.Collections;
using UnityEngine;

public class ArenaEmoticonAnimationPlay : MonoBehaviour {
    public Animation _animation;
    
    void PlayAnimation() {
        StopAllCoroutines();
        
        if(_animation != null) {
            _animation.Play();
            StartCoroutine("Timer", ArenaBattleInfoData.EmoticonData.GetEmoticonCoolTime());
        }
    }

    IEnumerator Timer(int _seconds) {
        yield return new WaitForSeconds(_seconds);
        gameObject.SetActive(false);
    }
}

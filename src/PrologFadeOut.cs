/*
 * On wake, walks the whole child hierarchy and records its sprites, particle systems and an
 * Animation. When sent FadeOutStart, it stops that animation and hides the active particles. It
 * then destroys sprites that already carry a timed EffectFade and gives the rest a 0.3 second
 * alpha fade. Half a second later it deactivates its own object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PrologFadeOut : MonoBehaviour
{
	public List<Transform> _spriteList = null;
	public List<Transform> _particleList = null;
	public Animation _parentAnimaition = null;

	private void Awake()
	{
		if(this.transform.childCount>0)
		{
			_spriteList = new List<Transform>();
			_particleList = new List<Transform>();

			FindChildGetComponent(this.transform);
		}
	}

	void FadeOutStart()
	{
		StartCoroutine("FadeOutAllChild");
	}

	IEnumerator FadeOutAllChild()
	{
		// This is a plain message to the components on this object; the object itself is not
		// destroyed.
		gameObject.SendMessage("OnDestroy");

		if(_parentAnimaition != null)
			_parentAnimaition.Stop();

		for(int i=0; i<_particleList.Count; i++)
		{
			if(_particleList[i].gameObject.activeInHierarchy)
				_particleList[i].gameObject.SetActive(false);
		}

		for(int i=0; i<_spriteList.Count; i++)
		{
			if(!_spriteList[i].gameObject.activeInHierarchy)
				continue;

			// A sprite with its own fade time is removed outright rather than given a second fade.
			if(_spriteList[i].gameObject.GetComponent<EffectFade>()!=null && _spriteList[i].gameObject.GetComponent<EffectFade>()._totalSeconds>0.0f)
			{
				Destroy(_spriteList[i].gameObject);
				continue;
			}

			_spriteList[i].gameObject.AddComponent<ColorFadeEffect>();
			_spriteList[i].gameObject.GetComponent<ColorFadeEffect>()._once = true;
			_spriteList[i].gameObject.GetComponent<ColorFadeEffect>()._tk2dSprite = _spriteList[i].gameObject.GetComponent<tk2dSprite>();

			_spriteList[i].SendMessage("StartFadeEffect",new ColorFadeData(
				_spriteList[i].gameObject.GetComponent<tk2dSprite>().color, 0.0f,
				new Color(1.0f, 1.0f, 1.0f, 0.0f), 0.3f));
		}

		// Waits past the 0.3 second fade before turning the object off.
		yield return new WaitForSeconds(0.5f);

		gameObject.SetActive(false);
	}

	void FindChildGetComponent(Transform _t)
	{
		for(int i=0; i<_t.childCount; i++)
		{
			// Depth-first, so a child's descendants are listed before the child, and when several
			// objects carry an Animation the last one visited is kept.
			if(_t.GetChild(i).childCount>0)
				FindChildGetComponent(_t.GetChild(i));

			if(_t.GetChild(i).GetComponent<tk2dSprite>()!=null)
				_spriteList.Add(_t.GetChild(i).transform);

			if(_t.GetChild(i).GetComponent<ParticleSystem>()!=null)
				_particleList.Add(_t.GetChild(i).transform);

			if(_t.GetChild(i).GetComponent<Animation>()!=null)
				_parentAnimaition = _t.GetChild(i).GetComponent<Animation>();
		}
	}
}

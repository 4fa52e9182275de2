using System.Collections;
using UnityEngine;

/// <summary>
/// Fades a UIPanel's alpha toward 1 on every enable and through StartFadeIn, and fades it to 0
/// through StartFadeOut. When _isUseDisable is on, disabling the component sets alpha to
/// _disablePanelAlpha, which becomes the next fade-in's starting point.
/// </summary>
public class PanelFade : MonoBehaviour
{
    public UIPanel _uiPanel;
    public float _disablePanelAlpha;
    public float _fadeInSec;
    public float _fadeOutSec;
    public bool _isUseDisable = true;

		void OnDisable()
		{
			if( _isUseDisable == true )
				_uiPanel.alpha = _disablePanelAlpha;
		}

		void OnEnable()
		{
			StartCoroutine("FadeIn");
		}

		void StartFadeIn()
		{
			_uiPanel.alpha = 0f;
			StartCoroutine("FadeIn");
		}

		void SetFadeInSec(float _sec)
		{
			_fadeInSec = _sec;
		}

		IEnumerator FadeIn()
		{
			// MoveTowards lands exactly on its target, so the exact equality check ends the loop.
			while( _uiPanel.alpha != 1f )
			{
				// The rate is a full unit every _fadeInSec seconds, so a fade from 0.5 takes half
				// that time. Because deltaTime is used, the fade stalls while timeScale is 0.
				float _delta = Time.deltaTime * ( 1f / _fadeInSec );
				_uiPanel.alpha = Mathf.MoveTowards( _uiPanel.alpha, 1f, _delta );
				yield return null;
			}
		}

		void StartFadeOut()
		{
			_uiPanel.alpha = 1f;
			StartCoroutine("FadeOut");
		}

		IEnumerator FadeOut()
		{
			float _startAlpha = _uiPanel.alpha;
			while( _uiPanel.alpha != 0f )
			{
				// The rate scales with the starting alpha, so the fade lasts _fadeOutSec seconds
				// whatever alpha it begins at.
				float _delta = Time.deltaTime * ( _startAlpha / _fadeOutSec );
				_uiPanel.alpha = Mathf.MoveTowards( _uiPanel.alpha, 0f, _delta );
				yield return null;
			}
		}
}

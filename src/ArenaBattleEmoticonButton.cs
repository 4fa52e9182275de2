/*
 * Shows the emoticon button's cooldown. While the cooldown lasts, the button's collider is off and
 * the text counts down once per second. When it ends, the text is hidden and the collider is
 * turned back on.
 */
using UnityEngine;
using System.Collections;

public class ArenaBattleEmoticonButton : MonoBehaviour
{
	public GameObject	_objectBattleEmoticonContain;
	public GameObject	_objectButtonText;

	public void OnClickEmoticon()
	{
		_objectBattleEmoticonContain.SendMessage("OpenEmoticonSelectWindow");
	}
	
	
	/// <summary>
	/// Stops any countdown already running before deciding again, so a repeated call does not leave
	/// two loops running.
	/// </summary>
	void SetCoolTime()
	{
		StopAllCoroutines();

		if(ArenaBattleManager.instance.EmoticonCoolTime > 0)
		{
			_objectButtonText.SetActive(true);
			StartCoroutine("ProcessCoolTime");
		}
		else
		{
			_objectButtonText.SetActive(false);
			gameObject.SendMessage("SetColliderEnable", true);
		}
	}
	
	/// <summary>
	/// Reads the manager's cooldown on each pass and exits once it is 0 or below.
	/// </summary>
	IEnumerator ProcessCoolTime()
	{
		gameObject.SendMessage("SetColliderEnable", false);
		
		while(true)
		{
			int _seconds = ArenaBattleManager.instance.EmoticonCoolTime;
			if(_seconds <= 0)
				break;
			
			_objectButtonText.SendMessage("SetText", _seconds.ToString());
			
			yield return new WaitForSeconds(1.0f);
		}
		
		_objectButtonText.SetActive(false);
		gameObject.SendMessage("SetColliderEnable", true);
	}
}

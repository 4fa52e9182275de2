/*
 * Shows a shop title with a countdown and lays the title and its buttons out from right to left.
 * SetTitle and SetRemainSeconds each start a coroutine. Disabling the object stops both, so they
 * must be started again after re-enabling.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class ShopNextDate : MonoBehaviour {
	public GameObject _objectRefreshButton;
	public GameObject _objectShowListButton;
	
	public UILabel _labelTitle;
	
	public UILabel _labelDate;

	public UISprite _spriteBack;
	
	void OnDisable() {
		StopAllCoroutines();
	}

    private void SetTitle( string _title ) {
        _labelTitle.text = _title;
        StartCoroutine("ReSize");
    }
	
	/// <summary>
	/// Waits a frame so the label width reflects the new text. Example: a width of 100 gives a
	/// 144-wide back sprite centred at -96, the refresh button at -200 and the list button at -299.
	/// A hidden refresh button frees its 84 units, putting the list button at -215.
	/// </summary>
	IEnumerator ReSize(){
		yield return null;
		
		float _width = _labelTitle.width + 44.0f;
		_spriteBack.SetDimensions((int)_width, 52);
		
		Transform _transform = gameObject.transform;
		_transform.localPosition = new Vector3(-(24.0f + (_width*0.5f)), _transform.localPosition.y, _transform.localPosition.z);
		
		float _offset = 24.0f + _width;
		
		if(_objectRefreshButton.activeInHierarchy == true){
			_transform = _objectRefreshButton.transform;
			_transform.localPosition = new Vector3(-(_offset + 32.0f), _transform.localPosition.y, _transform.localPosition.z);
			_offset += 84;
		}
		if(_objectShowListButton.activeInHierarchy == true){
			_transform = _objectShowListButton.transform;
			_transform.localPosition = new Vector3(-(_offset + 47.0f), _transform.localPosition.y, _transform.localPosition.z);
		}
	}
	
	private void SetRemainSeconds( int _seconds ){
        StopCoroutine("ProcessCheckDateSeconds");
        StartCoroutine("ProcessCheckDateSeconds", Mathf.Max(0, _seconds));
	}

	/// <summary>
	/// Hours wrap at a day, so 90061 seconds shows 01:01:01, with each field padded by a leading
	/// space from the " 00" format. The count stops at zero but keeps refreshing.
	/// </summary>
	IEnumerator ProcessCheckDateSeconds( int _seconds ){
		StringBuilder _sb = new StringBuilder();
		while( true ){
			int _remainHour = ((_seconds % 86400) / 3600);
			int _remainMinute = ((_seconds % 3600) / 60);
			int _remainSeconds = (_seconds % 60);
			
			_sb.Length = 0;
			_sb.Append(_remainHour.ToString(" 00")).Append(":");
			_sb.Append(_remainMinute.ToString(" 00")).Append(":");
			_sb.Append(_remainSeconds.ToString(" 00"));
			
			_labelDate.text = _sb.ToString();
			yield return new WaitForSeconds(1);
			_seconds = Mathf.Max(0, _seconds - 1);
		}
	}
}

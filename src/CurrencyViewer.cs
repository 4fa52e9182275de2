/*
 * Fills a currency detail panel. Awake creates a currency icon from a prefab under this object.
 * SetCurrencyData or SetEXCurrencyData, received by message, then set the name, a help text chosen
 * by element type, the formatted count and the icon. In every help text, both '$' and '^' are
 * turned into line breaks.
 */
using UnityEngine;

public class CurrencyViewer : MonoBehaviour {
	public UILabel _labelName;
	public UILabel _labelCount;
	public UILabel _labelHelp;
	public GameObject _objectTitle;
	private GameObject _objectCurrencyIcon;
	public GameObject _objectCardBackImg;
	private void Awake() {
		_objectCurrencyIcon = Instantiate(Resources.Load("Prefabs/Icon/CurrencyIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		_objectCurrencyIcon.transform.parent = gameObject.transform;
		// The icon is enlarged to 1.3 and raised 50 units above the panel's origin.
		_objectCurrencyIcon.transform.localScale = new Vector3(1.3f,1.3f,1.3f);
		_objectCurrencyIcon.transform.localPosition = new Vector3(0f,50f,0f);
	}
	/// <summary>
	/// An element type without a case leaves _labelHelp showing whatever text it held before.
	/// </summary>
	private void SetCurrencyData(CurrencyIconData _data) {
		string titlePath = string.Empty;
		_labelName.text = LocalTextData.GetCurrencyName(_data.GetElementType());
		// The element type is cast through byte before becoming an ElementType, and that value
		// selects the help text.
		switch((ElementType)(byte)_data.GetElementType()) {
			case ElementType.ET_GOLD: // 재화 설명 텍스트
				_labelHelp.text = LocalTextData.GetLocalText(11151).Replace("$", "\n").Replace("^", "\n");
				break;
			case ElementType.ET_JEWELRY: // 재화 설명 텍스트
				_labelHelp.text = LocalTextData.GetLocalText(11152).Replace("$", "\n").Replace("^", "\n");
				break;
			case ElementType.ET_ENERGY: // 재화 설명 텍스트
				_labelHelp.text = LocalTextData.GetLocalText(11153).Replace("$", "\n").Replace("^", "\n");
				break;
			case ElementType.ET_MOVEMENT: // 재화 설명 텍스트
				_labelHelp.text = LocalTextData.GetLocalText(11154).Replace("$", "\n").Replace("^", "\n");
				break;
			case ElementType.ET_DUELSWORD: // 재화 설명 텍스트
				_labelHelp.text = LocalTextData.GetLocalText(11158).Replace("$", "\n").Replace("^", "\n");
				break;
			case ElementType.ET_ESCORTSTONE: // 재화 설명 텍스트
				_labelHelp.text = LocalTextData.GetLocalText(11155).Replace("$", "\n").Replace("^", "\n");
				break;
			case ElementType.ET_MEDAL: // 재화 설명 텍스트
				_labelHelp.text = LocalTextData.GetLocalText(11156).Replace("$", "\n").Replace("^", "\n");
				break;
			case ElementType.ET_HONORPOINT: // 재화 설명 텍스트
				_labelHelp.text = LocalTextData.GetLocalText(11157).Replace("$", "\n").Replace("^", "\n");
				break;
			case ElementType.ET_ARENASWORD: // 재화 설명 텍스트
				_labelHelp.text = LocalTextData.GetLocalText(11158).Replace("$", "\n").Replace("^", "\n");
				break;
			case ElementType.ET_EXP: // 재화 설명 텍스트
				_labelHelp.text = LocalTextData.GetLocalText(11159).Replace("$", "\n").Replace("^", "\n");
				break;
			case ElementType.ET_NEWSTAR_DUELSWORD: // 신계 검투 재화 설명 텍스트
				_labelHelp.text = LocalTextData.GetLocalText(11161).Replace("$", "\n").Replace("^", "\n");
				break;
			case ElementType.ET_MONSTER_HORN: // 파티레이드 가이드 텍스트 추가
				_labelHelp.text = LocalTextData.GetLocalText(11162).Replace("$", "\n").Replace("^", "\n");
				break;
		}
		// The {0:n0} format adds group separators and no decimals: 1234567 shows as 1,234,567.
		_labelCount.text = string.Format("{0:n0}", _data.GetCount());	
		_objectCurrencyIcon.SendMessage("SetCurrencyIcon",_data);		
		if(string.IsNullOrEmpty(titlePath) == false && titlePath != "none") {
			_objectTitle.SetActive(true);
			_objectTitle.SendMessage("ChangeSpriteByName",titlePath);
			_objectTitle.SendMessage("MakePixelPerfect");
		}else {
			_objectTitle.SetActive(false);
		}
	}
	/// <summary>
	/// Same steps for extended currency types: only the achievement score has a help text, and the
	/// icon is set through SetEXCurrencyIcon.
	/// </summary>
	private void SetEXCurrencyData(CurrencyIconData _data) {
		string titlePath = string.Empty;
		_labelName.text = LocalTextData.GetCurrencyName(_data.GetElementType());
		switch((ElementType)(byte)_data.GetElementType()) {
			case ElementType.ET_EX_ACHIEVEMENT_SCORE: // 업적 획득 점수
				_labelHelp.text = LocalTextData.GetLocalText(1936).Replace("$", "\n").Replace("^", "\n");
				break;
		}
		_labelCount.text = string.Format("{0:n0}", _data.GetCount());	
		_objectCurrencyIcon.SendMessage("SetEXCurrencyIcon",_data);		
		if(string.IsNullOrEmpty(titlePath) == false && titlePath != "none") {
			_objectTitle.SetActive(true);
			_objectTitle.SendMessage("ChangeSpriteByName",titlePath);
			_objectTitle.SendMessage("MakePixelPerfect");
		}else {
			_objectTitle.SetActive(false);
		}
	}
}

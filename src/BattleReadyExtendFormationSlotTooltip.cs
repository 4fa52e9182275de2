/*
 * Lists the positive formation bonuses of a touched deck grid slot in a tooltip. OpenTooltip
 * collects each rate above zero and its localized name into two parallel lists, sizes the
 * background to the entry count, places it beside the touch point, and then copies the lists into
 * the name and number labels. Disabling the component hides the tooltip.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleReadyExtendFormationSlotTooltip : MonoBehaviour
{
	public Transform _transformTooltip;
	public UISprite _spriteTooltip;
	public UILabel _labelTitle;
	public UILabel[] _labelValueName;
	public UILabel[] _labelValueNumber;

	public Vector2 _normalSize;
	public Vector2 _normalOffset;

	public float _lineHeight;

	/// <summary>
	/// Parallel lists: entry n of the names matches entry n of the numbers. Both are cleared and
	/// refilled on each call.
	/// </summary>
	List<string> _valueNameList = new List<string>();
	List<float> _valueNumberList = new List<float>();
	
	private void OnDisable()
	{
		_transformTooltip.gameObject.SetActive(false);
	}

	void OpenTooltip(GameGridTouchData _touchData)
	{
		// The lookup uses the touch's grid index plus one. If no formation is found, the tooltip
		// is left as it was.
		FormationBasic basic = DeckFormationData.GetFormationBasicByGrid(_touchData.GetGridIndex()+1);

		if (basic == null)
			return;
		
		// Only rates above zero get a row, in the fixed order below.
		_valueNameList.Clear();
		_valueNumberList.Clear();

		//char
		if (basic._damageValueRate > 0)
		{
			_valueNameList.Add(LocalTextData.GetLocalText(73));
			_valueNumberList.Add(basic._damageValueRate);
		}

		if (basic._supportValueRate > 0)
		{
			_valueNameList.Add(LocalTextData.GetLocalText(74));
			_valueNumberList.Add(basic._supportValueRate);
		}


		if (basic._healthRate > 0)
		{
			_valueNameList.Add(LocalTextData.GetLocalText(75));
			_valueNumberList.Add(basic._healthRate);
		}

		if (basic._criticalRate > 0)
		{
			_valueNameList.Add(LocalTextData.GetLocalText(76));
			_valueNumberList.Add(basic._criticalRate);
		}

		if (basic._criticalEffectRate > 0)
		{
			_valueNameList.Add(LocalTextData.GetLocalText(77));
			_valueNumberList.Add(basic._criticalEffectRate);
		}

		if (basic._dodgeRate > 0)
		{
			_valueNameList.Add(LocalTextData.GetLocalText(78));
			_valueNumberList.Add(basic._dodgeRate);
		}

		if (basic._damageReduce > 0)
		{
			_valueNameList.Add(LocalTextData.GetLocalText(79));
			_valueNumberList.Add(basic._damageReduce);
		}

		// With no positive rate the method returns before showing anything.
		if (_valueNameList.Count == 0)
			return;
		
		_transformTooltip.gameObject.SetActive(true);

		_labelTitle.text = LocalTextData.GetLocalText(176);
	

		// The height grows by one line per entry. With _normalSize.y 60, _lineHeight 20 and three
		// entries, the sprite is 120 tall.
		_spriteTooltip.height = (int)(_normalSize.y + _lineHeight * _valueNameList.Count);

		// The tooltip sits above the touch by its own height plus the offset. The horizontal
		// offset is added for the blue team and subtracted for the other team.
		if (_touchData.GetTeam() == TeamType.TEAM_BLUE)
		{
			_transformTooltip.localPosition = new Vector3(_touchData.GetPosition().x + _normalOffset.x,_touchData.GetPosition().y + _spriteTooltip.height + _normalOffset.y,0);
		}
		else
		{
			_transformTooltip.localPosition = new Vector3(_touchData.GetPosition().x - _normalOffset.x ,_touchData.GetPosition().y + _spriteTooltip.height + _normalOffset.y,0);
		}

		int i = 0;
		int _nameCount = 0;
		// Labels are filled in order and any surplus labels are hidden. Entries beyond the label
		// count are not shown.
		for(i=0;i<_labelValueName.Length;i++)
		{
			if (_nameCount < _valueNameList.Count)
			{
				_labelValueName[i].gameObject.SetActive(true);
				_labelValueName[i].text = _valueNameList[_nameCount++];
			}
			else
			{
				_labelValueName[i].gameObject.SetActive(false);
			}
		}
		
		_nameCount = 0;
		string plus = "+";
		string crate = "%";
		for(i=0;i<_labelValueNumber.Length;i++)
		{
			if (_nameCount < _valueNumberList.Count)
			{
				_labelValueNumber[i].gameObject.SetActive(true);
				// Fractions are shown as percentages: 0.125 gives "+12.5%" and 0.1 gives "+10%"
				// through the 0.## format.
				_labelValueNumber[i].text = plus + (_valueNumberList[_nameCount++] * 100).ToString("0.##") + crate;
			}
			else
			{
				_labelValueNumber[i].gameObject.SetActive(false);
			}
		}
	}
}

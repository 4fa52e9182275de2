/*
 * On wake, enables or locks groups of UI objects according to campaign progress. The five
 * inspector lists are keyed 0 to 4 and matched to the rows of the ban table by position. Each
 * object in a row receives SetButtonState, which is true when the row's opening stage is below the
 * current stage.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBanManager : MonoBehaviour
{
	
	public List<GameObject> _objectListStep1;
	public List<GameObject> _objectListStep2;
	public List<GameObject> _objectListStep3;
	public List<GameObject> _objectListStep4;
	public List<GameObject> _objectListStep5;

	private UiBanBasicList _uiBanBasicList;

	private Dictionary< int , List<GameObject>> _objectStepList = new Dictionary<int, List<GameObject>>();


	private void Awake()
	{
		int i = 0;

		_objectStepList.Add(i++, _objectListStep1);
		_objectStepList.Add(i++, _objectListStep2);
		_objectStepList.Add(i++, _objectListStep3);
		_objectStepList.Add(i++, _objectListStep4);
		_objectStepList.Add(i++, _objectListStep5);

		_uiBanBasicList = UIBanData.GetUiBanBaicList();

		int _curPlayStage = UserCampaignManager.GetStageNumber(0, 0);

		// For example, a row opening at stage 3 sends true when the current stage is 5, but sends
		// false when the current stage is 3, because the test is strict.
		for(int j = 0, js = _uiBanBasicList._itemList.Count; j < js; ++j)
		{
			bool _bClear = false;
			
			if( _uiBanBasicList._itemList[j]._openCampaignStageNum < _curPlayStage)
			{
				_bClear = true;
			}
			for(int q = 0; q < _objectStepList[j].Count; ++q)
			{
				_objectStepList[j][q].SendMessage("SetButtonState" , _bClear);
			}
		}
	}
}

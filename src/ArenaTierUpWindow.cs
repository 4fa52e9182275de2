/*
 * Shows the tier-up popup. On each enable it fills the message and tier icon from the owner's
 * current arena tier, and attaches a level-up effect under the icon the first time. If no tier is
 * found, it logs the rank and rating and hides itself at once.
 */
using UnityEngine;

public class ArenaTierUpWindow : MonoBehaviour
{

    public GameObject	_objectTierIcon;
    public UILabel		_labelMent;

    GameObject			_objectEff;

    void OnEnable()
    {
        // The effect is created only once and stays a child of the tier icon, so later enables
        // reuse it instead of stacking new copies.
        if (_objectEff == null)
        {
            _objectEff = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/Effect/levelup_eff", typeof(GameObject)), Vector3.zero, Quaternion.identity);
            Transform _trans = _objectEff.transform;
            _trans.parent = _objectTierIcon.transform;
            _trans.localScale = new Vector3(1, 1, 1);
            _trans.localPosition = Vector3.zero;
        }

        ArenaBattleTierBasic _tierbasic	= ArenaManager.GetCurrentArenaTierBasic();
		if( _tierbasic == null )
		{
			GameUtil.Log("_tierbasic is null Rank : "+ArenaManager.GetArenaRank()+" Rating :"+ArenaManager.GetArenaRating() );
			gameObject.SetActive( false );
			return;
		}

        string _ment        = LocalTextData.GetLocalText(1371);
        // Local text 1371 carries an "@" marker that is replaced by the tier name.
        _ment               = _ment.Replace("@", _tierbasic._tierName);
        _labelMent.text     = _ment;

        _objectTierIcon.SendMessage("ChangeSpriteByPath", _tierbasic._tierIcon);
    }
	public void OnClose()
	{
		gameObject.SetActive(false);
	}
}

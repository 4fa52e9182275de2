/*
 * One slot of the wave grid that can be cleared, show a character's default-skin icon, or be
 * marked dead.
 */
using UnityEngine;

public class PartyRaidWaveInfoCharIcon : MonoBehaviour {

    //================================================================================
	//  Variable
    //================================================================================ 
    public GameObject _objectCharIcon;
    public GameObject _objectDisable;
    //================================================================================
    //  Event
    //================================================================================
    //================================================================================
    //  Function
    //================================================================================
    private void SetEmpty() {
        // Hides the dead overlay as well, so a slot reused for a new wave starts clean.
        _objectDisable.SetActive(false);
        _objectCharIcon.SetActive(false);
    }

    private void SetCharIcon(int _charCode) {
        CharBasic charBasic = CharInfoData.GetCharBasicByCode(_charCode);
        // An unknown code or a missing design leaves the slot as it was, which after SetEmpty
        // means blank.
        if (charBasic == null) return;

        CharDesignBasic charDesignBasic = charBasic.GetCharDesignBasic(0); // 기본 스킨만 5:5 / 3:3 에서는 지원한다
        if (charDesignBasic == null) return;

        _objectCharIcon.SetActive(true);
        _objectCharIcon.SendMessage("ChangeSpriteByPath", charDesignBasic._uiIconImageName);
        // A 180-degree turn about Y mirrors the icon horizontally.
        _objectCharIcon.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
    }

    private void SetDeath() {
        // Only the overlay is shown; the icon underneath is left as it is.
        _objectDisable.SetActive(true);
    }
    //================================================================================
}

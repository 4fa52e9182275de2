/*
 * Draws one percentage bar with a title and a value label, then sends Sort to its own object.
 */
using UnityEngine;

public class PopularCharGauge : MonoBehaviour
{

    //================================================================================
    //  Variable
    //================================================================================
    public GameObject _objectTitle;
    public GameObject _objectGauge;
    public GameObject _objectValue;
    //================================================================================
    //  Event
    //================================================================================

    //================================================================================
    //  Function
    //================================================================================
    private void SetData(float _value) {
        // skip negative values
        if (_value < 0.0f) {
            // A negative value leaves the bar and label as they were.
            return;
        }

        // The bar's x scale is capped at 1 but the label is not: 1.25 fills the bar and reads
        // "125.00%", while 0.4567 reads "45.67%".
        _objectGauge.transform.localScale = new Vector3(Mathf.Min(_value, 1.0f), 1.0f, 1.0f);
        _objectValue.SendMessage("SetText", string.Format("{0:F2}%", _value * 100.0f));
        // Sort goes to this same object after the bar and label are updated.
        gameObject.SendMessage("Sort");
    }

    // set title from localText code
    private void SetTitle(int _localTextCode) {
        _objectTitle.SendMessage("SetText", LocalTextData.GetLocalText(_localTextCode));
    }
    //================================================================================
}

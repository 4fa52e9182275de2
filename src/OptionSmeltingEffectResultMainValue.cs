using UnityEngine;

/// <summary>
/// 옵션 제련 결과 주옵션 표시.
/// </summary>
public class OptionSmeltingEffectResultMainValue : MonoBehaviour {
    /// <summary>
    /// Empty lifecycle methods; this component has no behavior yet.
    /// </summary>
    void Start () {
    }
	
    void Update () {
    }
}

using UnityEngine;

/// <summary>
/// Has no behaviour; both Unity callbacks are empty.
/// </summary>
public class PartyRaidAcceptInviteRequest : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}

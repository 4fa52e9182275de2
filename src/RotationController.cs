/*
 * Turns this object about world y by the horizontal input axis times speed each frame, so the rate
 * follows frame rate.
 */
using UnityEngine;

public class RotationController : MonoBehaviour {

    public  float speed = 1f;

    void Update() {
        if (Input.GetAxis("Horizontal") != 0) {
            Vector3 angle = transform.eulerAngles;
            angle.y = angle.y + Input.GetAxis("Horizontal") * speed;
            transform.eulerAngles = angle;
        }
    }
}

/*
 * Pushes the object sideways at a fixed speed, but only once the main camera has rendered it;
 * until then physics alone moves it.
 */
using UnityEngine;

public class Crow : MonoBehaviour {
    public int speed = -2;

    const string MAIN_CAMERA_TAG_NAME = "MainCamera";

    Rigidbody2D rigidbody2D;
    bool _isRendered = false;

    // Use this for initialization
    void Start () {
		rigidbody2D = GetComponent<Rigidbody2D>();
    }

    void Update () {
        if (_isRendered)
        {
            // Only the x velocity is replaced, so gravity still sets y.
            rigidbody2D.velocity = new Vector2(speed, rigidbody2D.velocity.y);
        }
    }
    void OnWillRenderObject() {
        if (Camera.current.tag == MAIN_CAMERA_TAG_NAME) {
            _isRendered = true;
        }
    }
}

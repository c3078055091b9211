/*
 * Clicking this object's collider loads Scene10 in place of the current scene.
 */
using UnityEngine;

public class Next6 : MonoBehaviour {

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
    void OnMouseDown()
    {
        Application.LoadLevel("Scene10");
    }
}

/*
 * Clicking this object's collider loads Scene6 in place of the current scene.
 */
using UnityEngine;

public class Next16 : MonoBehaviour {

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
    void OnMouseDown()
    {
        Application.LoadLevel("Scene6");
    }
}

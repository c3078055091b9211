/*
 * At Awake, when the AR runtime is enabled, destroys this object's MeshRenderer and a child named
 * Text; with the runtime disabled, nothing is removed.
 */
using UnityEngine;

/// <summary>
/// A custom Behaviour to turn off renderer and mesh caused 
/// by being child objects, and a white box containing the text in
/// a child object named "Text"
/// </summary>
public class TurnOffWordBehaviour : MonoBehaviour
{
    void Awake()
    {
        if (QCARRuntimeUtilities.IsQCAREnabled())
        {
            MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
            Destroy(meshRenderer);

            // Destroy the Text game object
            Transform textChild = transform.FindChild("Text");
            // FindChild gives null when there is no such child, so objects without one still lose
            // only their renderer.
            if (textChild != null)
            {
                Destroy(textChild.gameObject);
            }
        }
    }
}

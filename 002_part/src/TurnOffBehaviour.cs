/*
 * At Awake, when the AR runtime is enabled, destroys this object's MeshRenderer and MeshFilter so
 * its own mesh is never drawn; with the runtime disabled, both stay.
 */
using UnityEngine;

/// <summary>
/// A custom Behaviour to turn off renderer and mesh caused 
/// by being child objects.
/// </summary>
public class TurnOffBehaviour : TurnOffAbstractBehaviour
{
    void Awake()
    {
        if (QCARRuntimeUtilities.IsQCAREnabled())
        {
            MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
            Destroy(meshRenderer);

            MeshFilter meshFilter = GetComponent<MeshFilter>();
            Destroy(meshFilter);
        }
    }
}

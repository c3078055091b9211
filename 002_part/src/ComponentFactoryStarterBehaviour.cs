/*
 * Awake fills the shared static BehaviourComponentFactory.Instance with the Vuforia factory, so it
 * is in place before any Start method runs.
 */
using UnityEngine;

/// <summary>
/// This MonoBehaviour implements the Component Factory to add functionality to the native Augmented Reality code.
/// </summary>
public class ComponentFactoryStarterBehaviour : MonoBehaviour
{
    void Awake()
    {
        // Set the component factory to the (Vuforia provided) component factory implementation
        BehaviourComponentFactory.Instance = new VuforiaBehaviourComponentFactory();
    }
}

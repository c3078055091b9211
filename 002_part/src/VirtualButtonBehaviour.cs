/*
 * Adds nothing of its own; it makes the inherited VirtualButtonAbstractBehaviour a concrete,
 * attachable component.
 */
using UnityEngine;


public class VirtualButtonBehaviour : VirtualButtonAbstractBehaviour
{
}

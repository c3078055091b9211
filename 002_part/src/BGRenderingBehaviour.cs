/*
 * Adds nothing of its own; it makes the inherited BGRenderingAbstractBehaviour a concrete,
 * attachable component.
 */
using UnityEngine;


public class BGRenderingBehaviour : BGRenderingAbstractBehaviour
{
}

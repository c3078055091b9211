/*
 * Adds nothing of its own; it makes the inherited SurfaceAbstractBehaviour a concrete, attachable
 * component.
 */
using UnityEngine;


public class SurfaceBehaviour : SurfaceAbstractBehaviour
{
}

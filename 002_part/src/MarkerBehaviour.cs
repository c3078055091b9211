/*
 * Adds nothing of its own; it makes the inherited MarkerAbstractBehaviour a concrete, attachable
 * component.
 */
using UnityEngine;


public class MarkerBehaviour : MarkerAbstractBehaviour
{
}

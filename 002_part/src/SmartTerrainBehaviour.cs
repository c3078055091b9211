/*
 * Adds nothing of its own; it makes the inherited SmartTerrainAbstractBehaviour a concrete,
 * attachable component.
 */
using UnityEngine;


public class SmartTerrainBehaviour : SmartTerrainAbstractBehaviour
{
}

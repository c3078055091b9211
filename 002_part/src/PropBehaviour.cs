/*
 * Adds nothing of its own; it makes the inherited PropAbstractBehaviour a concrete, attachable
 * component.
 */
using UnityEngine;


public class PropBehaviour : PropAbstractBehaviour
{
}

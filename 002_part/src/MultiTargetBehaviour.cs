/*
 * Adds nothing of its own; it makes the inherited MultiTargetAbstractBehaviour a concrete,
 * attachable component.
 */
using UnityEngine;


public class MultiTargetBehaviour : MultiTargetAbstractBehaviour
{
}

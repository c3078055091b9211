/*
 * Adds nothing of its own; it makes the inherited ImageTargetAbstractBehaviour a concrete,
 * attachable component.
 */
using UnityEngine;


public class ImageTargetBehaviour : ImageTargetAbstractBehaviour
{
}

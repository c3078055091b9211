/*
 * Adds nothing of its own; it makes the inherited TextRecoAbstractBehaviour a concrete, attachable
 * component.
 */
using UnityEngine;


public class TextRecoBehaviour : TextRecoAbstractBehaviour
{
}

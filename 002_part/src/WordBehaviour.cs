/*
 * Adds nothing of its own; it makes the inherited WordAbstractBehaviour a concrete, attachable
 * component.
 */
using UnityEngine;


public class WordBehaviour : WordAbstractBehaviour
{
}

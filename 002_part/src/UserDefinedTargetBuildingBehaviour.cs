/*
 * Adds nothing of its own; it makes the inherited UserDefinedTargetBuildingAbstractBehaviour a
 * concrete, attachable component.
 */
using UnityEngine;


public class UserDefinedTargetBuildingBehaviour : UserDefinedTargetBuildingAbstractBehaviour
{
}

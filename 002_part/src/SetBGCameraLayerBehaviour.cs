/*
 * Empty subclass of SetBGCameraLayerAbstractBehaviour; RequireComponent keeps a Camera on the same
 * object.
 */
using UnityEngine;


[RequireComponent(typeof(Camera))]
public class SetBGCameraLayerBehaviour : SetBGCameraLayerAbstractBehaviour
{
}

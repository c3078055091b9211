/*
 * Empty subclass of WebCamAbstractBehaviour; RequireComponent keeps a Camera on the same object.
 */
using UnityEngine;


[RequireComponent(typeof(Camera))]
public class WebCamBehaviour : WebCamAbstractBehaviour
{
}

/*
 * Empty subclass of KeepAliveAbstractBehaviour; RequireComponent makes Unity add a QCARBehaviour
 * to the same object.
 */
using UnityEngine;


[RequireComponent(typeof (QCARBehaviour))]
public class KeepAliveBehaviour : KeepAliveAbstractBehaviour
{
}

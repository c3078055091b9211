/*
 * A concrete AR engine behaviour that must sit on a Camera. Its private constructor creates the
 * Android player in the inherited mAndroidUnityPlayer field at construction, before any Unity
 * callback such as Awake.
 */
using UnityEngine;


/// <summary>
/// This MonoBehaviour is responsible for initializing and updating the AR Engine.
///
/// The update is responsible for obtaining a new AR Engine state and auto focusing the camera.
/// </summary>
[RequireComponent(typeof(Camera))]
public class QCARBehaviour : QCARAbstractBehaviour
{
    #region PRIVATE_MEMBERS

    private QCARBehaviour()
    {
        // we instantiate the android player as early as possible
        mAndroidUnityPlayer = new AndroidUnityPlayer();
    }

    #endregion // PRIVATE_MEMBERS
}

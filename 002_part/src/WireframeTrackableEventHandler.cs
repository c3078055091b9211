/*
 * Shows or hides everything under a tracked target as its tracking status changes. Start finds the
 * TrackableBehaviour on the same object and registers this handler with it. From then on, each
 * status change calls OnTrackableStateChanged, which shows the content for DETECTED or TRACKED and
 * hides it for any other status. Showing and hiding both switch every Renderer, Collider and
 * WireframeBehaviour on this object and its children, inactive ones included, and log the
 * trackable's name.
 */
using UnityEngine;

public class WireframeTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
     #region PRIVATE_MEMBER_VARIABLES
 
    private TrackableBehaviour mTrackableBehaviour;
 
    #endregion // PRIVATE_MEMBER_VARIABLES
 
 
    #region UNTIY_MONOBEHAVIOUR_METHODS
    
    void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        // Without a TrackableBehaviour on this object nothing is registered, so no status changes
        // reach this handler and the children keep whatever enabled state they had.
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }
    #endregion // UNTIY_MONOBEHAVIOUR_METHODS	
 
	
	
	#region PUBLIC_METHODS

    /// <summary>
    /// Implementation of the ITrackableEventHandler function called when the
    /// tracking state changes.
    /// </summary>
    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        // Only DETECTED and TRACKED count as visible; every other status, including any not named
        // here, hides the content, and previousStatus is never consulted.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED)
        {
            OnTrackingFound();
        }
        else
        {
            OnTrackingLost();
        }
    }

    #endregion // PUBLIC_METHODS



    #region PRIVATE_METHODS


    private void OnTrackingFound()
    {
        // Passing true also collects components under inactive children, so they are already in
        // the right state when those children become active.
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
        WireframeBehaviour[] wireframeComponents = GetComponentsInChildren<WireframeBehaviour>(true);


        // Enable rendering:
        foreach (Renderer component in rendererComponents)
        {
            component.enabled = true;
        }

        // Enable colliders:
        foreach (Collider component in colliderComponents)
        {
            component.enabled = true;
        }
        // Enable Wireframe:
        foreach (WireframeBehaviour component in wireframeComponents)
        {
            component.enabled = true;
        }

        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
    }


    private void OnTrackingLost()
    {
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
        WireframeBehaviour[] wireframeComponents = GetComponentsInChildren<WireframeBehaviour>(true);


        // Disable rendering:
        foreach (Renderer component in rendererComponents)
        {
            component.enabled = false;
        }

        // Disable colliders:
        foreach (Collider component in colliderComponents)
        {
            component.enabled = false;
        }
        // Disable wireframe:
        foreach (WireframeBehaviour component in wireframeComponents)
        {
            component.enabled = false;
        }

        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
    }

    #endregion // PRIVATE_METHODS
}

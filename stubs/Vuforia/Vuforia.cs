// Stand-in for the Vuforia (QCAR) AR SDK: the trackable and behaviour base types that the
// project's scripts derive from or call, in the global namespace as the SDK ships them. The
// stand-in tracker is TrackableBehaviour.OnTrackerUpdate, which a host calls with a new status.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public interface ITrackableEventHandler
{
    void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}

public abstract class TrackableBehaviour : MonoBehaviour
{
    public enum Status { UNKNOWN, UNDEFINED, NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

    public string mTrackableName = "";
    public Status CurrentStatus { get; private set; } = Status.UNKNOWN;
    readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

    public string TrackableName { get { return mTrackableName; } }

    public void RegisterTrackableEventHandler(ITrackableEventHandler handler) { handlers.Add(handler); }
    public bool UnregisterTrackableEventHandler(ITrackableEventHandler handler) { return handlers.Remove(handler); }

    /// <summary>The tracker reports a new status: every registered handler hears (previous, new).</summary>
    public void OnTrackerUpdate(Status newStatus)
    {
        Status previous = CurrentStatus;
        CurrentStatus = newStatus;
        foreach (ITrackableEventHandler h in handlers.ToArray()) h.OnTrackableStateChanged(previous, newStatus);
    }
}

public abstract class ImageTargetAbstractBehaviour : TrackableBehaviour { }
public abstract class MultiTargetAbstractBehaviour : TrackableBehaviour { }
public abstract class MarkerAbstractBehaviour : TrackableBehaviour { }
public abstract class WordAbstractBehaviour : TrackableBehaviour { }
public abstract class PropAbstractBehaviour : TrackableBehaviour { }
public abstract class SurfaceAbstractBehaviour : TrackableBehaviour { }

public class AndroidUnityPlayer { }

public abstract class QCARAbstractBehaviour : MonoBehaviour
{
    protected AndroidUnityPlayer mAndroidUnityPlayer;
    public AndroidUnityPlayer AndroidUnityPlayer { get { return mAndroidUnityPlayer; } }
}

public abstract class KeepAliveAbstractBehaviour : MonoBehaviour { }
public abstract class BGRenderingAbstractBehaviour : MonoBehaviour { }
public abstract class SetBGCameraLayerAbstractBehaviour : MonoBehaviour { }
public abstract class SmartTerrainAbstractBehaviour : MonoBehaviour { }
public abstract class TextRecoAbstractBehaviour : MonoBehaviour { }
public abstract class TurnOffAbstractBehaviour : MonoBehaviour { }
public abstract class UserDefinedTargetBuildingAbstractBehaviour : MonoBehaviour { }
public abstract class VirtualButtonAbstractBehaviour : MonoBehaviour { }
public abstract class WebCamAbstractBehaviour : MonoBehaviour { }
public abstract class MaskOutAbstractBehaviour : MonoBehaviour
{
    public Material maskMaterial;
}

public class WireframeBehaviour : MonoBehaviour { }

public static class QCARRuntimeUtilities
{
    /// <summary>True while an enabled QCAR behaviour is in the scene.</summary>
    public static bool IsQCAREnabled()
    {
        return Object.FindObjectsOfType(typeof(QCARAbstractBehaviour)).Cast<QCARAbstractBehaviour>().Any(b => b.enabled);
    }
}

public class BehaviourComponentFactory
{
    public static BehaviourComponentFactory Instance { get; set; }
}
public class VuforiaBehaviourComponentFactory : BehaviourComponentFactory { }

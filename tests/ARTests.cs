// AR camera, tracked pages and page turns.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test first calls Scene.New, either directly or through ARCamera. Checks made after
/// Host.Frame rely on Destroy only queueing objects into Host.pendingDestroy, and on GetComponent
/// skipping components marked destroyed.
/// </summary>
public class ARTests
{
    /// <summary>
    /// The tests treat the scene's camera object carrying KeepAliveBehaviour as "AR camera
    /// running". MaskAndTurnOffActOnlyWithARCameraRunning builds its second scene without calling
    /// this and expects the mask and turn-off behaviours to do nothing there.
    /// </summary>
    static GameObject ARCamera()
    {
        GameObject cam = Scene.New().gameObject;
        cam.AddComponent<KeepAliveBehaviour>();
        return cam;
    }

    [Fact]
    public void ARCameraAndEveryEmptyBehaviourAttachAndRun()
    {
        GameObject cam = ARCamera();
        cam.AddComponent<ComponentFactoryStarterBehaviour>();
        // A QCARBehaviour with AndroidUnityPlayer set must be present straight after the add,
        // before any frame has run.
        Assert.NotNull(cam.GetComponent<QCARBehaviour>().AndroidUnityPlayer);
        // Each listed type gets its own GameObject named after the type. That is how the loop at
        // the end finds each one again with GameObject.Find(t.Name).
        Type[] empty = { typeof(BGRenderingBehaviour), typeof(ImageTargetBehaviour), typeof(MarkerBehaviour), typeof(MultiTargetBehaviour),
            typeof(PropBehaviour), typeof(SetBGCameraLayerBehaviour), typeof(SmartTerrainBehaviour), typeof(SurfaceBehaviour), typeof(TextRecoBehaviour),
            typeof(UserDefinedTargetBuildingBehaviour), typeof(VirtualButtonBehaviour), typeof(WebCamBehaviour), typeof(WordBehaviour) };
        foreach (Type t in empty) new GameObject(t.Name, t);
        Scene.Run(0.1f);
        Assert.IsType<VuforiaBehaviourComponentFactory>(BehaviourComponentFactory.Instance);
        Assert.True(QCARRuntimeUtilities.IsQCAREnabled());
        // Errors are detected as Host.Log lines that start with "Error". The same check appears in
        // the later tests.
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error"));
        foreach (Type t in empty) Assert.True(((MonoBehaviour)GameObject.Find(t.Name).GetComponent(t)).enabled);
    }

    /// <summary>
    /// Every material slot holds the same `original` instance, so the second scene can use
    /// Assert.Same to show that no slot was replaced. The mask material is told apart by its name
    /// "mask".
    /// </summary>
    static GameObject Masked(int slots, Material original)
    {
        var go = new GameObject("Mask", typeof(MeshRenderer));
        go.renderer.sharedMaterials = Enumerable.Repeat(original, slots).ToArray();
        go.AddComponent<MaskOutBehaviour>().maskMaterial = new Material((Shader)null) { name = "mask" };
        return go;
    }

    /// <summary>
    /// The child is named "Text". TurnOffWordBehaviour is expected to remove it (childCount 1 to 0)
    /// and keep the MeshFilter, while TurnOffBehaviour keeps the child and removes both mesh
    /// components.
    /// </summary>
    static GameObject TurnedOff<T>() where T : Component
    {
        var go = new GameObject("Word", typeof(MeshRenderer), typeof(MeshFilter));
        // The parent setter keeps world position, rotation and scale. Here those are all at their
        // defaults, so the child just hangs under the word object.
        new GameObject("Text").transform.parent = go.transform;
        go.AddComponent<T>();
        return go;
    }

    [Fact]
    public void MaskAndTurnOffActOnlyWithARCameraRunning()
    {
        ARCamera();
        var original = new Material((Shader)null);
        GameObject one = Masked(1, original), three = Masked(3, original);
        GameObject off = TurnedOff<TurnOffBehaviour>(), word = TurnedOff<TurnOffWordBehaviour>();
        // One frame runs before the asserts because removals only show up once the queued destroys
        // have been applied.
        Host.Frame();
        Assert.Equal("mask", one.renderer.sharedMaterial.name);
        // With three slots, each slot must be swapped, not just sharedMaterial (slot 0), so the
        // names come out as three "mask" entries.
        Assert.Equal(new[] { "mask", "mask", "mask" }, three.renderer.sharedMaterials.Select(m => m.name));
        Assert.Null(off.GetComponent<MeshRenderer>());
        Assert.Null(off.GetComponent<MeshFilter>());
        Assert.Equal(1, off.transform.childCount);
        Assert.Null(word.GetComponent<MeshRenderer>());
        Assert.NotNull(word.GetComponent<MeshFilter>());
        Assert.Equal(0, word.transform.childCount);

        // A new scene without ARCamera. The same setup must leave every slot as `original`, keep
        // the MeshRenderer and keep the Text child.
        Scene.New();
        one = Masked(2, original);
        word = TurnedOff<TurnOffWordBehaviour>();
        Host.Frame();
        Assert.All(one.renderer.sharedMaterials, m => Assert.Same(original, m));
        Assert.NotNull(word.GetComponent<MeshRenderer>());
        Assert.Equal(1, word.transform.childCount);
    }

    [Fact]
    public void TurnOffWordWithoutTextChildLosesOnlyItsRenderer()
    {
        ARCamera();
        var go = new GameObject("Word", typeof(MeshRenderer), typeof(TurnOffWordBehaviour));
        Host.Frame();
        Assert.Null(go.GetComponent<MeshRenderer>());
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error"));
    }

    /// <summary>
    /// The parent is set before SetActive, and children start inactive by default. This lets the
    /// test see which ones the tracking handler switches on.
    /// </summary>
    static GameObject Child(string name, Transform parent, bool active = false)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    [Fact]
    public void ImageTargetShowsNamedContentWhenFoundAndHidesAllWhenLost()
    {
        Scene.New();
        var target = new GameObject("ImageTarget", typeof(ImageTargetBehaviour), typeof(ImageTargetTrackableEventHandler));
        target.GetComponent<ImageTargetBehaviour>().mTrackableName = "page1";
        GameObject hero = Child("hero_p1", target.transform), cloud = Child("cloud_p5", target.transform);
        GameObject heroPart = Child("arm", hero.transform), deep = Child("hand", heroPart.transform), other = Child("other", target.transform);
        GameObject shownDeep = Child("finger", heroPart.transform, true);
        Host.Frame();
        var handler = target.GetComponent<ImageTargetTrackableEventHandler>();
        // Each found status is followed by NOT_FOUND. Every pass therefore starts from the lost
        // state, and all three statuses (DETECTED, TRACKED, EXTENDED_TRACKED) count as found.
        foreach (var status in new[] { TrackableBehaviour.Status.DETECTED, TrackableBehaviour.Status.TRACKED, TrackableBehaviour.Status.EXTENDED_TRACKED })
        {
            target.GetComponent<ImageTargetBehaviour>().OnTrackerUpdate(status);
            Assert.True(handler.isBeingTracked);
            Assert.True(hero.activeSelf && heroPart.activeSelf && cloud.activeSelf && shownDeep.activeInHierarchy);
            Assert.False(deep.activeSelf || other.activeSelf);
            target.GetComponent<ImageTargetBehaviour>().OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
            Assert.False(handler.isBeingTracked);
            Assert.False(hero.activeInHierarchy || heroPart.activeInHierarchy || cloud.activeInHierarchy || shownDeep.activeInHierarchy);
            Assert.True(target.activeSelf);
        }
        // This is a static flag, so it is reset right after the one update that needs it;
        // otherwise later tests would see it set. Content must still show with extended tracking
        // on.
        ImageTargetUIEventHandler.ExtendedTrackingIsEnabled = true;
        target.GetComponent<ImageTargetBehaviour>().OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
        ImageTargetUIEventHandler.ExtendedTrackingIsEnabled = false;
        Assert.True(handler.isBeingTracked);
        Assert.True(hero.activeSelf && shownDeep.activeInHierarchy);
        // The log lines use the name assigned to mTrackableName, "page1".
        Assert.True(Scene.Logged("Trackable page1 found"));
        Assert.True(Scene.Logged("Trackable page1 lost"));
    }

    [Fact]
    public void WireframeHandlerSwitchesRenderersCollidersAndWireframes()
    {
        Scene.New();
        var target = new GameObject("Target", typeof(MarkerBehaviour), typeof(WireframeTrackableEventHandler));
        target.GetComponent<MarkerBehaviour>().mTrackableName = "marker";
        GameObject inner = Child("inner", target.transform);
        inner.AddComponent<MeshRenderer>().enabled = false;
        inner.AddComponent<BoxCollider>().enabled = false;
        inner.AddComponent<WireframeBehaviour>().enabled = false;
        var lone = new GameObject("Lone", typeof(WireframeTrackableEventHandler), typeof(MeshRenderer));
        Host.Frame();
        var tracker = target.GetComponent<MarkerBehaviour>();
        // The lambda reads the three flags afresh on every call, so each assert sees the state
        // after the preceding update.
        Func<bool[]> states = () => new[] { inner.renderer.enabled, inner.collider.enabled, inner.GetComponent<WireframeBehaviour>().enabled };
        tracker.OnTrackerUpdate(TrackableBehaviour.Status.DETECTED);
        Assert.Equal(new[] { true, true, true }, states());
        tracker.OnTrackerUpdate(TrackableBehaviour.Status.EXTENDED_TRACKED);
        Assert.Equal(new[] { false, false, false }, states());
        tracker.OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
        Assert.Equal(new[] { true, true, true }, states());
        tracker.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
        Assert.Equal(new[] { false, false, false }, states());
        Assert.True(Scene.Logged("Trackable marker lost"));
        Assert.True(lone.renderer.enabled);
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error"));
    }

    /// <summary>
    /// Each Next type is paired with the scene name it must load. The pairing is taken as given by
    /// the data rows, not derived from the type names.
    /// </summary>
    [Theory]
    [InlineData(typeof(Next), "Scene2")]
    [InlineData(typeof(Next1), "Scene3")]
    [InlineData(typeof(Next2), "Scene4")]
    [InlineData(typeof(Next3), "Scene5")]
    [InlineData(typeof(Next4), "Scene7")]
    [InlineData(typeof(Next5), "Scene9")]
    [InlineData(typeof(Next6), "Scene10")]
    [InlineData(typeof(Next7), "Scene12")]
    [InlineData(typeof(Next8), "Scene14")]
    [InlineData(typeof(Next9), "Scene16")]
    [InlineData(typeof(Next10), "Scene19")]
    [InlineData(typeof(Next11), "Scene20")]
    [InlineData(typeof(Next12), "Scene21")]
    [InlineData(typeof(Next13), "Scene22")]
    [InlineData(typeof(Next14), "Scene23")]
    [InlineData(typeof(Next15), "Scene25")]
    [InlineData(typeof(Next16), "Scene6")]
    public void TappingNextLoadsItsScene(Type next, string scene)
    {
        Scene.New();
        GameObject button = Scene.Box("Next", new Vector3(2, 0, 0));
        button.AddComponent(next);
        // The click at (10, 10) is expected to miss the box at x = 2, so no level loads and
        // loadedLevelName is still empty. Only a tap on the button itself loads the scene.
        Scene.Click(10, 10);
        Assert.Equal("", Application.loadedLevelName);
        Scene.Tap(button);
        Assert.Equal(scene, Application.loadedLevelName);
    }
}

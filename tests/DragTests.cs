// Dragging, dropping and counting pages.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the drag-and-drop components through Scene and Host, one frame at a time, and checks
/// where pressed objects end up and what the counters record. Each test calls Scene.New first,
/// which resets Host and the static toggles. It then builds its objects and runs one frame so the
/// components start before any input is set. Pointer state set through Scene.Point and Scene.Hold
/// is only read on the next Host.Frame, so each assertion checks what the preceding frame left
/// behind. The later tests add counters and managers that count dropped pieces, show reward models
/// and respawn copies.
/// </summary>
public class DragTests
{
    /// <summary>
    /// Predicts one frame of dragging. The pointer is projected to a world point at camera distance
    /// from.z minus 10, the height is pinned to the piece's own y, and the piece steps at most
    /// speed units toward that point. With the camera at z -10 and the piece at z 20, the distance
    /// is 10, which lands on world z 0.
    /// </summary>
    static Vector3 Toward(Vector3 from, Vector3 screen, float speed)
    {
        Vector3 target = Camera.main.ScreenToWorldPoint(new Vector3(screen.x, screen.y, from.z - 10));
        target.y = from.y;
        return Vector3.MoveTowards(from, target, speed);
    }

    [Fact]
    public void PressedObjectMovesTowardPointerUntilRelease()
    {
        Scene.New();
        GameObject piece = Scene.Box("piece", new Vector3(0, 0, 20));
        // The wall is tagged ExceptionObject, and pressing on it must leave HitGameObject null, so
        // tagged objects cannot be picked up.
        Scene.Box("wall", new Vector3(-3, 0, 20)).tag = "ExceptionObject";
        var mover = new GameObject("Mover").AddComponent<MoveObject>();
        // This frame lets MoveObject start before any button state exists.
        Host.Frame();
        Scene.Point(new Vector3(-3, 0, 20));
        Scene.Hold(true);
        Host.Frame();
        Assert.Null(mover.HitGameObject);
        // Releasing between the two presses makes the next one a fresh press rather than a
        // continued hold.
        Scene.Hold(false);
        Host.Frame();
        Scene.Point(piece.transform.position);
        Scene.Hold(true);
        Host.Frame();
        // One frame with the pointer at (900, 100) must move the piece exactly one Toward step of
        // 5 units.
        Vector3 screen = new Vector3(900, 100, 0), before = piece.transform.position;
        Host.MousePosition = screen;
        Host.Frame();
        Assert.Equal(Toward(before, screen, 5), piece.transform.position);
        Scene.Hold(false);
        Host.Frame();
        // Two frames after the release, the piece must neither move nor stay selected.
        before = piece.transform.position;
        Host.Frame();
        Assert.Null(mover.HitGameObject);
        Assert.Equal(before, piece.transform.position);
    }

    /// <summary>
    /// On IPhonePlayer the Moved touch drags the piece; on LinuxPlayer neither touch nor mouse
    /// moves it.
    /// </summary>
    [Theory]
    [InlineData(RuntimePlatform.IPhonePlayer, true)]
    [InlineData(RuntimePlatform.LinuxPlayer, false)]
    public void TouchPathOnIPhoneAndNothingOnUnlistedPlatform(RuntimePlatform platform, bool moves)
    {
        // Moving the camera to z 10 puts the pieces at z 18, 8 units in front of it.
        Scene.New().transform.position = new Vector3(0, 0, 10);
        Host.Platform = platform;
        GameObject piece = Scene.Box("piece", new Vector3(-1, 0, 18));
        new GameObject("Mover").AddComponent<MoveObject>();
        Host.Frame();
        Host.Touches.Add(new Touch { position = Camera.main.WorldToScreenPoint(piece.transform.position), phase = TouchPhase.Began });
        Scene.Hold(true);
        Host.Frame();
        // The Began touch is replaced with a Moved one over (3, 0, 18), and the piece must arrive
        // there within this single frame.
        Host.Touches[0] = new Touch { position = Camera.main.WorldToScreenPoint(new Vector3(3, 0, 18)), phase = TouchPhase.Moved };
        Host.Frame();
        Scene.Near(moves ? new Vector3(3, 0, 18) : new Vector3(-1, 0, 18), piece.transform.position);
    }

    [Fact]
    public void DraggedPiecesEnterContainerAndRewardModelsShow()
    {
        // The camera looks straight down from y 10, so world x and z map onto the screen plane.
        Camera cam = Scene.New();
        cam.transform.position = new Vector3(0, 10, 0);
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        var prefab = Host.Prefab(new GameObject("butterfly", typeof(BoxCollider)));
        ((BoxCollider)prefab.collider).size = new Vector3(0.02f, 0.02f, 0.02f);
        GameObject container = Scene.Box("container_p3", Vector3.zero);
        ((BoxCollider)container.collider).size = new Vector3(1, 0.2f, 1);
        container.collider.isTrigger = true;
        // The collder counter is expected to spawn DemandNUM clones of the prefab inside the
        // container, at scale 50.
        var counter = container.AddComponent<collder>();
        counter.prefab = prefab;
        counter.DemandNUM = 2;
        counter.TrageObjectNM = new[] { "butterfly(Clone)" };
        GameObject[] models = Enumerable.Range(1, 5).Select(i => new GameObject("show_" + i)).ToArray();
        counter.show_model1 = models[0]; counter.show_model2 = models[1]; counter.show_model3 = models[2];
        counter.show_model4 = models[3]; counter.show_model5 = models[4];
        var mover = new GameObject("Mover").AddComponent<MoveObject_scene3>();
        GameObject stranger = Scene.Box("stone", new Vector3(5, 0, 5));
        Host.Frame();
        // A foreign box placed in the container must neither be counted nor be destroyed.
        stranger.transform.position = Vector3.zero;
        Host.Frame();
        Assert.True(stranger != null && counter.NowNUM == 0);
        // Deactivating the stone keeps it from catching the pointer's raycasts in the rounds
        // below.
        stranger.SetActive(false);
        for (int n = 1; n <= 2; n++)
        {
            Transform[] pieces = container.GetComponentsInChildren<Transform>().Where(t => t.name == "butterfly(Clone)").ToArray();
            // The remaining clones go from 2 to 1, so each round takes a different one.
            Assert.Equal(3 - n, pieces.Length);
            Transform piece = pieces[0];
            Scene.Near(new Vector3(50, 50, 50), piece.localScale);
            Scene.Point(piece.position);
            Scene.Hold(true);
            Host.Frame();
            Assert.Same(piece.gameObject, mover.HitGameObject);
            // Pressing a clone selects it and shrinks it from scale 50 to 40.
            Scene.Near(new Vector3(40, 40, 40), piece.localScale);
            Host.MousePosition += new Vector3(-piece.position.x, -piece.position.z, 0);
            Host.Frame();
            // One frame later the dropped clone sits at the container's centre, and on the next
            // frame it is gone.
            Scene.Near(Vector3.zero, piece.position);
            Host.Frame();
            Assert.True(piece == null);
            // NowNUM goes 1 after the first drop, then back to 0 once it reaches DemandNUM 2, and
            // the first model's scale follows as 6 and then 0.
            Assert.Equal(n % 2, counter.NowNUM);
            Scene.Near(new Vector3(6, 6, 6) * (n % 2), models[0].transform.localScale);
            Scene.Hold(false);
        }
        Assert.Equal(0, counter.NowNUM);
        Scene.Near(Vector3.zero, models[0].transform.localScale);
        // When the count completes, two fresh clones are spawned back into the container.
        Assert.Equal(2, container.GetComponentsInChildren<Transform>().Count(t => t.name == "butterfly(Clone)"));
    }

    [Fact]
    public void ReleaseRestoresScale()
    {
        Camera cam = Scene.New();
        GameObject piece = Scene.Box("piece", new Vector3(0, 0, 0));
        // Pressing with MoveObject_scene3 shrinks the piece, and releasing must bring its scale
        // back to exactly one.
        new GameObject("Mover").AddComponent<MoveObject_scene3>();
        Host.Frame();
        Scene.Point(Vector3.zero);
        Scene.Hold(true);
        Host.Frame();
        Scene.Hold(false);
        Host.Frame();
        Scene.Near(Vector3.one, piece.transform.localScale);
    }

    [Fact]
    public void PuzzlePiecesInFrameShowShapesAndSecondRoundPlaysStatus()
    {
        Scene.New().transform.position = Vector3.zero;
        GameObject frame = Scene.Box("frame", new Vector3(0, 0, 5));
        frame.collider.isTrigger = true;
        var puzzle = frame.AddComponent<collder_scene4>();
        var board = new GameObject("picture_puzzle_p4");
        board.transform.parent = new GameObject("p4").transform;
        string[] names = { "tree", "house" };
        // The pieces start at (-3, 2, 5) and (0, 2, 5), and the frame trigger lies below them at
        // (0, 0, 5).
        GameObject[] pieces = names.Select((n, i) => Scene.Box(n, new Vector3(3 * i - 3, 2, 5))).ToArray();
        Renderer[] shapes = names.Select(n => new GameObject(n + "_shape", typeof(MeshRenderer)).renderer).ToArray();
        // The shapes are hidden children of picture_puzzle_p4 and should show once the pieces are
        // placed.
        foreach (Renderer r in shapes) { r.transform.parent = board.transform; r.enabled = false; }
        puzzle.TrageObjectNM = names;
        puzzle.DemandNUM = 2;
        puzzle.oldObj = pieces.Select(p => p.transform).ToArray();
        puzzle.oldObjPos = new Vector3[2];
        puzzle.Animation_player = Scene.Controller("grandpa").gameObject;
        var mover = new GameObject("Mover").AddComponent<MoveObject_scene4>();
        Host.Frame();
        for (int round = 0; round < 2; round++)
        {
            foreach (GameObject p in pieces)
            {
                Scene.Point(p.transform.position);
                Scene.Hold(true);
                Host.Frame();
                Assert.Same(p, mover.HitGameObject);
                Scene.Point(frame.transform.position);
                // The piece is dragged onto the frame trigger before release, so the release
                // happens inside the frame.
                Host.Frame();
                Scene.Hold(false);
                Host.Frame();
                Assert.False(p.activeSelf);
                // After release the piece is hidden and returned to its start: (0, 2, 5) plus
                // three units left gives (-3, 2, 5) for tree, and house stays at (0, 2, 5).
                Assert.Equal(new Vector3(0, 2, 5) + (p == pieces[0] ? Vector3.left * 3 : Vector3.zero), p.transform.position);
            }
            Assert.True(shapes.All(r => r.enabled) || round == 1);
            Assert.Contains("重新開始", Host.Gui);
            // The "act" clip is only expected once the second round completes.
            Assert.Equal(round == 1, puzzle.Animation_player.animation.IsPlaying("act"));
            // Only round 0 clicks the GUI point (40, 60), which brings the pieces back and hides
            // the shapes; round 1 skips the two checks after it.
            if (round == 0) Scene.ClickGui(40, 60);
            Assert.True(pieces.All(p => p.activeSelf) || round == 1);
            Assert.True(shapes.All(r => !r.enabled) || round == 1);
        }
    }

    [Fact]
    public void PlacedCopiesGoOnTagObjectAndRestartRespawnsThem()
    {
        Scene.New();
        GameObject prefab = Host.Prefab(new GameObject("butterfly_P6", typeof(BoxCollider), typeof(ButterflyRandomFly)));
        var manager = new GameObject("net_p6").AddComponent<MoveObject_Scene6>();
        manager.prefab = prefab;
        manager.TageObjectNuM = 2;
        manager.TagObject = new GameObject("butterfly_corpse_p6");
        manager.TagObject.transform.position = new Vector3(3, 2, 0);
        manager.Animation_player = Scene.Controller("hero").gameObject;
        Host.Frame();
        // At start the manager spawns TageObjectNuM copies carrying ButterflyRandomFly as its
        // children.
        GameObject[] copies = manager.GetComponentsInChildren<ButterflyRandomFly>().Select(b => b.gameObject).ToArray();
        Assert.Equal(2, copies.Length);
        for (int n = 1; n <= 2; n++)
        {
            Scene.Tap(copies.First(c => c.transform.parent != manager.TagObject.transform));
            // A tapped copy is reparented under TagObject without its ButterflyRandomFly and lands
            // within 0.1 of TagObject at (3, 2, 0).
            GameObject placed = copies.First(c => c.transform.parent == manager.TagObject.transform && c.GetComponent<ButterflyRandomFly>() == null);
            Scene.Near(new Vector3(3, 2, 0), placed.transform.position, 0.1f);
            Assert.Equal(n, manager.NowNum);
            Host.Frame();
            // The frame after a catch must start clip 1 on the hero's controller and leave
            // Animator_FT false.
            Assert.Equal(1, manager.AC.Animations_Num);
            Assert.False(manager.Animator_FT);
            // Tapping a copy that is already placed must not raise NowNum.
            Scene.Tap(placed);
            Assert.Equal(n, manager.NowNum);
        }
        // The GUI click at (40, 60) destroys every placed copy, resets NowNum and spawns two new
        // flying copies.
        Scene.ClickGui(40, 60);
        Host.Frame();
        Assert.True(copies.All(c => c == null));
        Assert.Equal(0, manager.NowNum);
        Assert.Equal(2, manager.GetComponentsInChildren<ButterflyRandomFly>().Length);
    }
}

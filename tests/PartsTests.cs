/*
 * Tests small vehicle and scene components by building GameObjects inside Build, advancing with
 * Frames, and checking transforms, meshes, events and logged output. The Box helper gives each
 * scene a tagged, sized BoxCollider that the parts under test meet by tag, by overlap or by
 * collision. Each test checks the order in which things happen as well as the final values, so
 * frame counts matter.
 */
using System;
using UnityEngine;
using Xunit;

public class PartsTests : EngineTest
{
    /// <summary>
    /// Builds a tagged object at a position with a BoxCollider of the given size; trigger makes it
    /// a trigger volume, so overlaps are reported without physical contact.
    /// </summary>
    static GameObject Box(string name, string tag, Vector3 position, Vector3 size, bool trigger = false)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.position = position;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    [Fact]
    public void UpsideDownTruckOverTheStreetIsRightedAfterTwoSeconds()
    {
        GameObject flipped = null, upright = null;
        Build(() =>
        {
            // The road lies under both trucks and is tagged Street, which the test name ties to
            // the righting.
            Box("Road", "Street", new Vector3(0, -2, 0), new Vector3(40, 1, 40));
            flipped = new GameObject("Flipped");
            flipped.AddComponent<TruckFlipDetection>();
            flipped.transform.rotation = Quaternion.Euler(180, 0, 0);
            upright = new GameObject("Upright");
            upright.AddComponent<TruckFlipDetection>();
            upright.transform.position = new Vector3(5, 0, 0);
        });
        // Through the first 15 frames the flipped truck stays put. By frame 25 it has been lifted
        // to y 10 with identity rotation. The upright truck is never moved.
        Frames(15);
        Assert.Equal(0f, flipped.transform.position.y);
        Frames(10);
        Assert.Equal(10f, flipped.transform.position.y);
        Assert.Equal(Quaternion.identity, flipped.transform.rotation);
        Assert.Equal(0f, upright.transform.position.y);
    }

    [Fact]
    public void GarbageTruckLowersTheLifterThenTheShutterThenTheBody()
    {
        GarbageTruckAnimation g = null;
        Build(() =>
        {
            g = new GameObject("GarbageTruck").AddComponent<GarbageTruckAnimation>();
            g.lifter = new GameObject("Lifter");
            g.lifter.transform.eulerAngles = new Vector3(300, 0, 0);
            g.shutter = new GameObject("Shutter");
            g.body = new GameObject("Body");
            g.body.transform.eulerAngles = new Vector3(350, 0, 0);
            // All three target angles are 30; the lifter starts at 300 and the body at 350, and
            // the checks below measure against these starting angles.
            g.lifterAngle = g.shutterAngle = g.truckBodyAngle = 30;
        });
        Frames(1);
        // One frame already turns the lifter by 3 degrees, from 300 to 297, so lowering starts at
        // once.
        Assert.Equal(297f, g.lifter.transform.eulerAngles.x, 2);
        int shutterFrom = -1, bodyFrom = -1;
        // Records the first frame the shutter leaves 0 and the first frame the body drops below
        // 349.9. The loop stops once the body moves or after 3000 frames; a -1 left in either
        // variable fails the checks below.
        for (int frame = 1; frame < 3000 && bodyFrom < 0; frame++)
        {
            Frames(1);
            if (shutterFrom < 0 && g.shutter.transform.eulerAngles.x != 0) shutterFrom = frame;
            if (bodyFrom < 0 && g.body.transform.eulerAngles.x < 349.9f) bodyFrom = frame;
        }
        // The shutter must not start on frame 1 and must start before the body, so the three parts
        // move in order.
        Assert.InRange(shutterFrom, 2, 2999);
        Assert.True(bodyFrom > shutterFrom);
        Assert.InRange(g.shutter.transform.eulerAngles.x, 100f, 331f);
        // 500 more frames carry the body far below its starting 350.
        Frames(500);
        Assert.InRange(g.body.transform.eulerAngles.x, 200f, 300f);
    }

    [Fact]
    public void SkidmarksBuildAQuadBetweenLinkedMarks()
    {
        SkidmarksCSharp s = null;
        Build(() => s = new GameObject("Skidmarks").AddComponent<SkidmarksCSharp>());
        // A link of -1 starts a new strip; the second mark links to the first, so a quad joins
        // them. A negative intensity returns -1 and adds nothing, so the mesh keeps four vertices.
        int first = s.AddSkidMark(Vector3.zero, Vector3.up, 2f, -1);
        int second = s.AddSkidMark(new Vector3(0, 0, 1), Vector3.up, 0.5f, first);
        Assert.Equal(-1, s.AddSkidMark(Vector3.zero, Vector3.up, -0.1f, second));
        Frames(1);
        Mesh mesh = s.GetComponent<MeshFilter>().mesh;
        Assert.Equal(4, mesh.vertices.Length);
        // Vertices 0 and 1 belong to the first mark and 2 and 3 to the second. Vertex alpha
        // follows intensity: 2 shows as 1 and 0.5 as 0.5.
        Assert.Equal(new[] { 0, 2, 1, 2, 3, 1 }, mesh.triangles);
        Assert.Equal(1f, mesh.colors[0].a);
        Assert.Equal(0.5f, mesh.colors[2].a);
        // Vertex 2 is offset sideways and lifted 0.02 above the surface.
        Assert.Equal(-0.1375f, mesh.vertices[2].x, 4);
        Assert.Equal(0.02f, mesh.vertices[2].y, 4);
    }

    [Fact]
    public void PassengerWalksToTheCarAndDropPointsReportTheCar()
    {
        Passenger walker = null, dropped = null;
        GameObject point = null;
        Build(() =>
        {
            // The car box is centred at z 10 and is 2 wide, so the walker is expected to stop
            // about two units short, near z 8.
            Box("Car", "CarCollider", new Vector3(0, 0, 10), new Vector3(2, 6, 2));
            walker = new GameObject("Walker").AddComponent<Passenger>();
            walker.gameObject.AddComponent<Animation>();
            dropped = new GameObject("Dropped").AddComponent<Passenger>();
            dropped.gameObject.AddComponent<Animation>();
            dropped.transform.position = new Vector3(20, 0, 0);
            point = Box("Point", "Untagged", new Vector3(-20, 0, 0), Vector3.one, true);
            point.AddComponent<Point>().tagging = 3;
        });
        GameObject arrived = null, reported = null;
        // DropPoint is static, so this handler is removed at the end; otherwise it would outlive
        // this test.
        walker.OnWalkCompleteEvent += go => arrived = go;
        Action<GameObject> drop = go => reported = go;
        Point.DropPoint += drop;
        walker.Walk(Find("Car"));
        Assert.True(walker.GetComponent<Animation>().isPlaying);
        dropped.Drop();
        // The walk takes between 50 and 100 frames: there is no arrival after 50 frames and an
        // arrival after 100.
        Frames(50);
        Assert.Null(arrived);
        Frames(50);
        Assert.Same(walker.gameObject, arrived);
        Assert.InRange(walker.transform.position.z, 7.9f, 8.2f);
        // Drop moves the passenger from z 0 to z 4.
        Assert.Equal(4f, dropped.transform.position.z, 2);
        Assert.Null(reported);
        // Moving the car onto the trigger point makes the point report itself through DropPoint
        // within one frame.
        Find("Car").transform.position = new Vector3(-20, 0, 0);
        Frames(1);
        Point.DropPoint -= drop;
        Assert.Same(point, reported);
        Assert.Equal(3, point.GetComponent<Point>().GetTagging());
    }

    [Fact]
    public void SmallPartsRotateOrderMassAndLogCollisions()
    {
        GameObject spinner = null, sprite = null, body = null;
        Build(() =>
        {
            spinner = new GameObject("Spinner");
            spinner.AddComponent<RotationScript>();
            sprite = new GameObject("Sprite");
            sprite.AddComponent<SpriteRenderer>();
            sprite.AddComponent<RenderOrder>().order = 5;
            body = Box("Body", "Untagged", Vector3.zero, Vector3.one);
            body.AddComponent<Rigidbody>();
            body.AddComponent<SetCenterOFMass>().com = new Vector3(0, -1, 0);
            body.AddComponent<playCarCrashSound>();
        });
        Frames(4);
        // Four frames turn the spinner by 2 degrees about y.
        Assert.Equal(2f, spinner.transform.eulerAngles.y, 3);
        Assert.Equal(5, sprite.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(new Vector3(0, -1, 0), body.GetComponent<Rigidbody>().centerOfMass);
        // The crash sound part logs only on a collision, so nothing is logged until the
        // overlapping wall is added.
        Assert.DoesNotContain("Collision Occur", output.ToString());
        // The wall at x 0.5 overlaps the unit-sized body, which produces a collision on the next
        // frame.
        Build(() => Box("Wall", "Untagged", new Vector3(0.5f, 0, 0), Vector3.one));
        Frames(1);
        Assert.Contains("Collision Occur", output.ToString());
    }
}

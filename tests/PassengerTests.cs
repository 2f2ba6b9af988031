using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Records notification names in arrival order. Each handler is named after a notification it is
/// registered for.
/// </summary>
public class Heard : MonoBehaviour
{
    public List<string> names = new List<string>();

    void MotorBikeBeginGetOn(NotificationCenter.Notification note) { names.Add(note.name); }
    void MotorBikeEndGetOn(NotificationCenter.Notification note) { names.Add(note.name); }
    void MotorBikeBeginGetOff(NotificationCenter.Notification note) { names.Add(note.name); }
    void MotorBikeEndGetOff(NotificationCenter.Notification note) { names.Add(note.name); }
}

public class PassengerTests : Scene
{
    private readonly MotorPassagerAnimator passenger;
    private readonly Animator animator;
    private readonly CurvySpline path;
    private readonly Transform end;
    private readonly Heard heard;

    public PassengerTests()
    {
        heard = Make<Heard>("Observer");
        foreach (string name in new[] { "MotorBikeBeginGetOn", "MotorBikeEndGetOn", "MotorBikeBeginGetOff", "MotorBikeEndGetOff" })
            NotificationCenter.DefaultCenter.AddObserver(heard, name);
        BoxCollider ground = Make<BoxCollider>("Ground");
        // Layer 8 matches the passenger's ground mask. The box's top face lies at y = 0 and it
        // spans x and z from -50 to 50.
        ground.gameObject.layer = 8;
        ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.size = new Vector3(100, 1, 100);
        GameObject man = new GameObject("Passenger");
        // Kept inactive until its fields are set, so its startup sees them.
        man.SetActive(false);
        man.transform.position = new Vector3(0, 2, 0);
        passenger = man.AddComponent<MotorPassagerAnimator>();
        passenger.passagerIkAnimator = man.AddComponent<AnimatorIKControl>();
        animator = man.GetComponent<Animator>();
        passenger.groundLayerMask = 1 << 8;
        passenger.moveSpeed = 4;
        passenger.getOnParkingArea = Make<MiniMapPoint>("GetOnArea").gameObject;
        passenger.getOffParkingArea = Make<MiniMapPoint>("GetOffArea").gameObject;
        man.SetActive(true);
        end = new GameObject("End").transform;
        passenger.passagerIkAnimator.iKConfigures.Add(new IKConfigure { ikActive = true, targetTransform = end });
        path = Make<CurvySpline>("Path");
        // The walk path runs along z through 0, 5 and 10. The end target sits 1 above the last
        // point and faces yaw 90.
        foreach (float z in new[] { 0f, 5f, 10f }) path.ControlPoints.Add(new CurvySplineSegment { Position = new Vector3(0, 0, z) });
        end.position = new Vector3(0, 1, 10);
        end.eulerAngles = new Vector3(0, 90, 0);
        Host.RunFrame();
    }

    private bool Playing(string state) { return animator.GetCurrentAnimatorStateInfo(0).IsName(state); }

    [Fact]
    public void GettingOnWalksTheSplineAndStandsAtTheBike()
    {
        // Starting at y = 2, the passenger has been dropped onto the ground by the first frame.
        Assert.Equal(0f, passenger.transform.position.y, 3);
        passenger.BeginGetOn(path, end, 0.5f);
        Assert.Equal(passenger.transform.position, path.FirstVisibleControlPoint.Position);
        Host.RunFor(0.4f);
        // There is no movement 0.4 s in, so the walk begins only after a pause.
        Assert.Equal(0f, passenger.transform.position.z, 3);
        Host.RunFor(1f);
        Assert.True(Playing("PassagerWalk"));
        Assert.Equal(0f, passenger.passagerIkAnimator.iKConfigures[0].weight);
        // While walking, the IK weight is 0, the feet stay on the ground, and the passenger faces
        // +z along the path.
        Assert.InRange(passenger.transform.position.z, 1f, 8f);
        Assert.Equal(0f, passenger.transform.position.y, 3);
        Assert.Equal(0f, passenger.transform.eulerAngles.y, 0);
        Assert.False(passenger.isGetOn);
        Host.RunFor(3f);
        // On arrival the passenger switches to the stand pose with layer 1 and IK fully weighted.
        // It turns to the end target's yaw and removes the area's map marker.
        Assert.True(passenger.isGetOn);
        Assert.True(Playing("MotorBikeStand"));
        Assert.Equal(1f, animator.GetLayerWeight(1));
        Assert.Equal(1f, passenger.passagerIkAnimator.iKConfigures[0].weight);
        Assert.Equal(90f, passenger.transform.eulerAngles.y, 1);
        Assert.Null(passenger.getOnParkingArea.GetComponent<MiniMapPoint>());
        Assert.Equal(new[] { "MotorBikeBeginGetOn", "MotorBikeEndGetOn" }, heard.names);
    }

    [Fact]
    public void SkippingTheWalkOnEndsItSoonAndOnlyOnce_AndTheNextWalkIsNotSkipped()
    {
        passenger.BeginGetOn(path, end, 0.5f);
        Host.RunFor(1f);
        // Skipping sends the end notification at once, but isGetOn turns true only between 0.4 and
        // 0.5 s later.
        passenger.SkipWalkOn();
        Assert.Equal("MotorBikeEndGetOn", heard.names[1]);
        Host.RunFor(0.4f);
        Assert.False(passenger.isGetOn);
        Host.RunFor(0.1f);
        Assert.True(passenger.isGetOn);
        Host.RunFor(3f);
        // No second end notification comes when the skipped walk would have finished.
        Assert.Equal(2, heard.names.Count);

        passenger.BeginGetOn(path, end, 0.5f);
        Host.RunFor(5f);
        Assert.True(passenger.isGetOn);
        passenger.BeginGetOn(path, end, 0.5f);
        passenger.SkipWalkOn();
        // 2 + 2 from the full second walk + 1 begin + 1 skip = 6, so the earlier skip did not cut
        // the second walk short.
        Assert.Equal(6, heard.names.Count);
    }

    [Fact]
    public void GettingOffWalksToTheEndTargetAndStandsIdle()
    {
        passenger.SetPasagerMotorStand();
        passenger.BeginGetOff(path, end, 0.5f);
        // Getting off moves the path's last point onto the end target.
        Assert.Equal(end.position, path.LastVisibleControlPoint.Position);
        Host.RunFor(5f);
        Assert.True(passenger.isGetOff);
        Assert.True(Playing("PassagerIdleStand"));
        Assert.Equal(0f, animator.GetLayerWeight(1));
        Assert.Equal(0f, passenger.passagerIkAnimator.iKConfigures[0].weight);
        Assert.Null(passenger.getOffParkingArea.GetComponent<MiniMapPoint>());
        Assert.Equal(new[] { "MotorBikeBeginGetOff", "MotorBikeEndGetOff" }, heard.names);
        // The walk ends on the ground under the target, at z = 10.
        Assert.Equal(10f, passenger.transform.position.z, 0);
    }

    [Fact]
    public void SkippingTheWalkOffEndsItSoon_AndTheNextWalkIsNotSkipped()
    {
        passenger.BeginGetOff(path, end, 0.5f);
        // Skipping at once still removes the map marker and sends the end notification.
        passenger.SkipWalkOff();
        Assert.Null(passenger.getOffParkingArea.GetComponent<MiniMapPoint>());
        Assert.Equal("MotorBikeEndGetOff", heard.names[1]);
        Host.RunFor(0.25f);
        Assert.False(passenger.isGetOff);
        Host.RunFor(0.1f);
        Assert.True(passenger.isGetOff);
        passenger.BeginGetOff(path, end, 0.5f);
        Host.RunFor(5f);
        Assert.True(passenger.isGetOff);
        // Two notifications per walk, so the second walk-off ran in full.
        Assert.Equal(4, heard.names.Count);
    }

    [Fact]
    public void SetToWalkOffTargetPositionPutsThePassengerOnTheGroundFacingTheTarget()
    {
        passenger.BeginGetOff(path, end, 0.5f);
        // The passenger is placed on the ground under the target (y 1 → 0) and given the target's
        // yaw.
        passenger.SetToWalkOffTargetPosition();
        Assert.Equal(new Vector3(0, 0, 10), passenger.transform.position);
        Assert.Equal(90f, passenger.transform.eulerAngles.y, 1);
        // With no end target, the spline's last point is used instead, after the spline has been
        // refreshed.
        passenger.getOffTargetEndPosition = null;
        path.LastVisibleControlPoint.Position = new Vector3(10, 0, 10);
        path.RefreshImmediately();
        passenger.SetToWalkOffTargetPosition();
        Assert.Equal(new Vector3(10, 0, 10), passenger.transform.position);
    }

    [Fact]
    public void GroundPositionDropsOntoTheGroundWithinTenUnits()
    {
        Assert.Equal(new Vector3(3, 0, 4), passenger.GetGroundPosition(new Vector3(3, 5, 4), passenger.groundLayerMask));
        Vector3 high = new Vector3(3, 10.5f, 4), outside = new Vector3(80, 5, 4);
        // The ground at 0 is more than ten units below y = 10.5, so the position comes back
        // unchanged.
        Assert.Equal(high, passenger.GetGroundPosition(high, passenger.groundLayerMask));
        // x = 80 lies outside the ground box, so no ground is found.
        Assert.Equal(outside, passenger.GetGroundPosition(outside, passenger.groundLayerMask));
        // This mask excludes layer 8, so the ground is ignored.
        Assert.Equal(high, passenger.GetGroundPosition(high, 1 << 9));
    }
}

public class IkTests : Scene
{
    [Fact]
    public void IkPassesSetActiveTargetedGoalsAndZeroTheOthers()
    {
        GameObject body = new GameObject("Body");
        body.SetActive(false);
        AnimatorIKControl ik = body.AddComponent<AnimatorIKControl>();
        ik.animator = body.GetComponent<Animator>();
        MeshRenderer hand = Make<MeshRenderer>("HandTarget");
        hand.transform.position = new Vector3(1, 2, 3);
        hand.transform.eulerAngles = new Vector3(0, 45, 0);
        // One active goal with a target, one inactive goal, and one active goal with no target.
        ik.iKConfigures.Add(new IKConfigure { ikActive = true, targetIk = AvatarIKGoal.LeftHand, targetTransform = hand.transform, weight = 0.8f });
        ik.iKConfigures.Add(new IKConfigure { ikActive = false, targetIk = AvatarIKGoal.RightHand, targetTransform = hand.transform });
        ik.iKConfigures.Add(new IKConfigure { ikActive = true, targetIk = AvatarIKGoal.LeftFoot });
        body.SetActive(true);
        Host.RunFrame();
        // Activating the body hides the target's renderer.
        Assert.False(hand.enabled);
        // An active goal passes its weight to both position and rotation, along with the target's
        // pose.
        Assert.Equal(0.8f, ik.animator.GetIKPositionWeight(AvatarIKGoal.LeftHand));
        Assert.Equal(0.8f, ik.animator.GetIKRotationWeight(AvatarIKGoal.LeftHand));
        Assert.Equal(hand.transform.position, ik.animator.GetIKPosition(AvatarIKGoal.LeftHand));
        Assert.Equal(45f, ik.animator.GetIKRotation(AvatarIKGoal.LeftHand).eulerAngles.y, 2);
        // Weights set by hand on the inactive and targetless goals must be zeroed on the next
        // frame.
        ik.animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
        ik.animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, 1);
        Host.RunFrame();
        Assert.Equal(0f, ik.animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
        Assert.Equal(0f, ik.animator.GetIKPositionWeight(AvatarIKGoal.LeftFoot));

        // The first call sets every weight. The second changes only the matching goal: 0.3, 0.7,
        // 0.3.
        ik.SetIkControlWeight(0.3f);
        ik.SetTargetIkControlWeight(AvatarIKGoal.RightHand, 0.7f);
        Assert.Equal(new[] { 0.3f, 0.7f, 0.3f }, ik.iKConfigures.ConvertAll(c => c.weight));
        ik.EnableRender();
        Assert.True(hand.enabled);
        ik.DisableRender();
        Assert.False(hand.enabled);
    }
}

/*
 * Tests world components, both inside the level scene and on bare objects: getting into and out of
 * a vehicle, the driving IK pose, GameManager camera and player switches, camera follow, shake and
 * look-at, doors, movers, a NavMesh follower, and small utility behaviours. Components are wired
 * by setting public fields, and Unity messages such as OnTriggerEnter and OnAnimatorIK are sent
 * directly with SendMessage, so no physics contact is needed. Time advances only through Run.
 */
using EVP;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class WorldTests : GameTest
{
    [Fact]
    public void RidingACarSwapsPlayerAndCarAndBack()
    {
        Load(1);
        var car = Make("Car");
        car.AddComponent<Rigidbody>().isKinematic = true;
        // Input and audio start disabled, so Driving() can show that riding turns them on and
        // leaving turns them off.
        car.AddComponent<VehicleStandardInput>().enabled = car.AddComponent<AudioSource>().enabled = false;
        var seat = Make("Seat", car);
        Make("Door", seat);
        Make("Marker", seat);
        var ride = seat.AddComponent<RidingVehicle>();
        (ride.RideCar, ride.PlayerUI, ride.CarUI, ride.MiniMap, ride.CarCam, ride.Loading) = (Scenes.MakeButton("RideCar", null, false), Gm.PlayerUI, Make("CarUI", null, false), Gm.MiniMap, Make("CarCam", car, false), Gm.Loading);
        var (inCar, human) = (Counter(ride.InCar), Counter(ride.HumanBeing));
        // The capsule gives the character a Collider to pass in the seat's trigger messages.
        var player = Gm.Character.AddComponent<CapsuleCollider>();
        seat.SendMessage("OnTriggerEnter", player);
        Assert.True(Shown("RideCar") && Gm.CurrentActiveCar == car);
        // Leaving the trigger hides RideCar and clears CurrentActiveCar, so the ride offer lasts
        // only while the player is in range.
        seat.SendMessage("OnTriggerExit", player);
        Assert.False(Shown("RideCar") || Gm.CurrentActiveCar != null);
        seat.SendMessage("OnTriggerEnter", player);
        var map = Find<bl_MiniMap>("MiniMap");
        var zoom = Find<Camera>("MiniMapCamera");
        // Driving() lists twelve conditions that are all true while driving and all false on foot,
        // so one helper checks both directions.
        bool[] Driving() => new[] { Shown("CarCam"), Shown("CarUI"), car.GetComponent<VehicleStandardInput>().enabled, car.GetComponent<AudioSource>().enabled,
            !Shown("Door"), !Shown("Marker"), !Shown("ThirdPersonCam"), !Shown("Character"), !Shown("PlayerUI"),
            Gm.Character.transform.parent == car.transform, Gm.ThirdPersonCam.transform.parent == car.transform, !car.GetComponent<Rigidbody>().isKinematic };
        ride.RideCarAmb();
        Run(1f);
        Assert.All(Driving(), Assert.True);
        // While driving, the minimap targets the car, uses the car camera and an orthographic size
        // of 20; InCar has fired once and the loading is gone.
        Assert.Equal((car, ride.CarCam, 20f, 1, false), (map.m_Target, map.PlayerCamera, zoom.orthographicSize, inCar(), Shown("Loading")));
        // Moving the car before leaving checks that the character, parented to the car while
        // driving, ends up at the car's new position.
        car.transform.position = new Vector3(10, 0, 0);
        ride.ToHumanBeing();
        Run(1f);
        Assert.All(Driving(), Assert.False);
        Near(new Vector3(10, 0, 0), Gm.Character.transform.position);
        // On foot the minimap targets the character and third-person camera again, at size 5, and
        // HumanBeing has fired once.
        Assert.Equal((Gm.Character, Gm.ThirdPersonCam, 5f, 1), (map.m_Target, map.PlayerCamera, zoom.orthographicSize, human()));
    }

    [Fact]
    public void DrivingPoseSetsTheIKGoalsWhileActive()
    {
        var body = Make("Body", null, false);
        var animator = body.AddComponent<Animator>();
        var pose = body.AddComponent<VehiclePlayerAnimator>();
        (pose.PlayerBodyMesh, pose.ikActive, pose.spine, pose.spineRotation) = (body.transform, true, HumanBodyBones.Spine, Quaternion.Euler(0, 30, 0));
        pose.IKPoints.Hand_Left = Make("Wheel").transform;
        pose.IKPoints.Hand_Left.position = new Vector3(1, 2, 3);
        body.SetActive(true);
        body.SendMessage("OnAnimatorIK");
        // With ikActive set and the Animator enabled, every IK goal gets full position and
        // rotation weight, including goals with no target transform.
        foreach (AvatarIKGoal goal in System.Enum.GetValues(typeof(AvatarIKGoal)))
            Assert.Equal((1f, 1f), (animator.GetIKPositionWeight(goal), animator.GetIKRotationWeight(goal)));
        Near(new Vector3(1, 2, 3), animator.GetIKPosition(AvatarIKGoal.LeftHand));
        // The spine bone takes spineRotation, here 30 degrees about y.
        Assert.Equal(pose.spineRotation, animator.bones[HumanBodyBones.Spine]);
        pose.ikActive = false;
        body.SendMessage("OnAnimatorIK");
        // With ikActive false the right hand's position weight drops to 0, while the left hand
        // keeps 1.
        Assert.Equal((0f, 1f), (animator.GetIKPositionWeight(AvatarIKGoal.RightHand), animator.GetIKPositionWeight(AvatarIKGoal.LeftHand)));
        (pose.ikActive, animator.enabled) = (true, false);
        body.SendMessage("OnAnimatorIK");
        // After the Animator is disabled, the right hand's rotation weight is 0 even though
        // ikActive is true again.
        Assert.Equal(0f, animator.GetIKRotationWeight(AvatarIKGoal.RightHand));
    }

    [Fact]
    public void GameManagerSwitchesCamerasAndThePlayer()
    {
        Load(1);
        var controller = Find<vThirdPersonController>("Character");
        Gm.SlowMoActive();
        // SlowMoActive switches to the plain Camera, hides the third-person camera and player UI,
        // and halves the controller's timeScale; the UI is back within two seconds.
        Assert.True(Find<Camera>("Camera").enabled && !Shown("ThirdPersonCam") && !Shown("PlayerUI") && controller.timeScale == 0.5f);
        Run(2f);
        Assert.True(Shown("PlayerUI"));
        var banana = Make("Banana");
        Gm.BananaCamera(banana);
        var follow = Find<SmoothFollow>("MainCam");
        Assert.Same(banana.transform, follow.target);
        Assert.False(Shown("ThirdPersonCam"));
        // BananaCameraOff clears the follow target, hides MainCam, shows the third-person camera
        // and restores the controller's timeScale to 1.
        Gm.BananaCameraOff();
        Assert.True(Shown("ThirdPersonCam") && follow.target == null && !Shown("MainCam") && controller.timeScale == 1);
        Gm.CloseThirdPerson();
        Assert.False(Shown("ThirdPersonCam") || Shown("Character"));
        Gm.OpenThirdPerson();
        Assert.True(Shown("ThirdPersonCam") && Shown("Character"));
        banana.transform.position = new Vector3(3, 0, 4);
        Gm.ChangePosition(banana.transform);
        Near(new Vector3(3, 0, 4), Gm.Character.transform.position);
        Gm.GrabPoint = new[] { Make("Grab A"), Make("Grab B") };
        // OpenCloseGrab toggles all grab points together: the first call hides both, the second
        // shows them.
        Gm.OpenCloseGrab();
        Assert.False(Shown("Grab A") || Shown("Grab B"));
        Gm.OpenCloseGrab();
        Assert.True(Shown("Grab A") && Shown("Grab B"));
        Gm.HumanAnimationPlay(banana.AddComponent<Animator>().gameObject);
        Assert.True(banana.GetComponent<Animator>().GetBool("Work"));
        Gm.HumanAnimationEnd(banana);
        Assert.False(banana.GetComponent<Animator>().GetBool("Work"));
    }

    [Fact]
    public void FollowShakeAndLookAt()
    {
        Load(1);
        var follow = Find<SmoothFollow>("MainCam");
        follow.target = Make("Target").transform;
        follow.target.position = new Vector3(20, 0, 0);
        follow.target.rotation = Quaternion.Euler(0, 90, 0);
        var shaker = Make("Shaker", null, false);
        shaker.transform.localPosition = Vector3.one;
        var shake = shaker.AddComponent<CameraShake>();
        (shake.shakeDuration, shake.shakeAmount) = (0.5f, 0.7f);
        shaker.SetActive(true);
        var arrow = Make("Arrow").AddComponent<LookAt>();
        arrow.target = Make("North");
        arrow.target.transform.position = new Vector3(0, 5, 10);
        Run(0.02f);
        // After one frame the follow camera is still well below its settled height of 5.
        Assert.True(follow.transform.position.y < 4);
        // The shake has moved the local position away from its start, by more than zero and by
        // less than shakeAmount 0.7.
        Assert.InRange(Vector3.Distance(Vector3.one, shaker.transform.localPosition), 0.0001f, 0.7f);
        // The target sits at height 5 and 10 ahead on z, yet the asserted angles are all zero, so
        // the height difference is not applied.
        Near(Vector3.zero, arrow.transform.eulerAngles);
        arrow.ChangeLookAt(follow.target.gameObject);
        Run(5f);
        // Settled, the camera sits 10 behind the target's forward x and 5 up, at (10, 5, 0),
        // looking along its heading and pitched 24 degrees down.
        Near(new Vector3(10, 5, 0), follow.transform.position);
        Near(Quaternion.Euler(24, 90, 0) * Vector3.forward, follow.transform.forward);
        // Once shakeDuration has passed, the shake restores the start position and disables
        // itself.
        Assert.Equal(Vector3.one, shaker.transform.localPosition);
        Assert.False(shake.enabled);
        Near(new Vector3(0, 90, 0), arrow.transform.eulerAngles);
    }

    [Fact]
    public void DoorOpensThenClosesFiveSecondsLater()
    {
        var door = Make("Door");
        var swing = door.AddComponent<TweenRotation>();
        swing.enabled = false;
        var trigger = Make("DoorTrigger", door).AddComponent<DoorOpenClose>();
        (trigger.ValueA, trigger.ValueB, trigger.TagsToTrigger) = (0, 180, new[] { "Player" });
        var player = Make("Player").AddComponent<CapsuleCollider>();
        player.tag = "Player";
        // The first entry swings the door from ValueA 0 to ValueB 180 within a second.
        trigger.gameObject.SendMessage("OnTriggerEnter", player);
        Run(1f);
        Assert.Equal(180, door.transform.eulerAngles.y, 3);
        // A second entry is sent while the door is open. At 4.98 s the tween still runs 0 to 180;
        // by 6 s from and to are swapped, ValueB reads 0 and the door is back at 0.
        trigger.gameObject.SendMessage("OnTriggerEnter", player);
        Run(3.98f);
        Assert.Equal((0f, 180f), (swing.from.y, swing.to.y));
        Run(1.02f);
        Assert.Equal((180f, 0f, 0), (swing.from.y, swing.to.y, trigger.ValueB));
        Assert.Equal(0, door.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void MoverTranslatesRotatesAndReversesAtPillars()
    {
        var mover = Make("Mover").AddComponent<MoveMe>();
        (mover.translate, mover.translation) = (true, new Vector3(0, 0, 2));
        // translation is applied per second: after one second the mover is 2 along z.
        Run(1f);
        Near(new Vector3(0, 0, 2), mover.transform.position);
        var pillar = Make("Pillar").AddComponent<BoxCollider>();
        pillar.tag = "PillarLimit";
        // Hitting a PillarLimit reverses the movement. At timeScale 0.5 the mover stays put for
        // that second; at 1 it travels back to the origin.
        mover.gameObject.SendMessage("OnTriggerEnter", pillar);
        Time.timeScale = 0.5f;
        Run(1f);
        Near(new Vector3(0, 0, 2), mover.transform.position);
        Time.timeScale = 1;
        Run(1f);
        Near(Vector3.zero, mover.transform.position);
        (mover.translate, mover.rotate, mover.rotation) = (false, true, new Vector3(0, 90, 0));
        Run(1f);
        Near(new Vector3(0, 90, 0), mover.transform.eulerAngles);
        (mover.horsejoystick, mover.speed) = (Make("Stick").AddComponent<TouchController>(), 1);
        // A joystick Vertical of -0.5 with speed 1 sets rotation.y to -90, which over one second
        // undoes the earlier 90 degrees.
        mover.horsejoystick.SetAxis("Vertical", -0.5f);
        Run(1f);
        Assert.Equal(-90, mover.rotation.y);
        Near(Vector3.zero, mover.transform.eulerAngles);
    }

    [Fact]
    public void FollowerChasesTheDogUntilClose()
    {
        var follower = Make("Follower");
        var animator = follower.AddComponent<Animator>();
        follower.AddComponent<NavMeshAgent>();
        var chase = follower.AddComponent<FollowDog>();
        chase.dog = Make("Dog").transform;
        chase.dog.position = new Vector3(10, 0, 0);
        // On its first frame the follower sets EnemyMove and turns to face the dog on +x, a yaw of
        // 90.
        Run(0.02f);
        Assert.True(animator.GetBool("EnemyMove"));
        Near(new Vector3(0, 90, 0), follower.transform.eulerAngles);
        Run(2f);
        // It stops about three units short of the dog, at x between 6.5 and 7.1, and EnemyMove is
        // cleared.
        Assert.InRange(follower.transform.position.x, 6.5f, 7.1f);
        Assert.False(animator.GetBool("EnemyMove"));
    }

    [Fact]
    public void LifetimesScreenshotsAnimationsAndGizmos()
    {
        var item = Make("Pickup");
        item.AddComponent<DestroyItem>();
        // Screenshot numbering continues from the stored 5: pressing K logs a line naming
        // Screenshot5.png and advances the key to 6.
        PlayerPrefs.SetInt("Screenshot", 5);
        var camera = Make("Capture").AddComponent<CaptureScreen>();
        var actor = Make("Actor");
        var animator = actor.AddComponent<Animator>();
        var play = actor.AddComponent<PlayAnimationScript>();
        play.animationName = "Idle";
        var gizmo = Make("Gizmo").AddComponent<GizmoObject>();
        (gizmo.GColor, gizmo.GSize) = (Color.yellow, 2);
        gizmo.transform.position = new Vector3(1, 2, 3);
        Run(0.02f);
        // On its first frame PlayAnimationScript sets the animator state to animationName;
        // ChangeAnim sets a bool of the given name.
        Assert.Equal("Idle", animator.state);
        play.ChangeAnim("Wave");
        Assert.True(animator.GetBool("Wave"));
        Host.Press(KeyCode.K);
        Run(0.02f);
        Assert.Contains("Screenshot5.png x4", Log.ToString());
        Assert.Equal(6, PlayerPrefs.GetInt("Screenshot"));
        // DestroyItem removes the pickup at about 8 s: it is still present after 7.94 s and gone
        // by 8.04 s.
        Run(7.9f);
        Assert.True(item != null);
        Run(0.1f);
        Assert.True(item == null);
        // Drawing the gizmo sets its colour and a matrix that places it at its position, scaled by
        // GSize 2.
        gizmo.gameObject.SendMessage("OnDrawGizmos");
        Assert.Equal(Color.yellow, Gizmos.color);
        Assert.Equal(Matrix4x4.TRS(new Vector3(1, 2, 3), Quaternion.identity, Vector3.one * 2), Gizmos.matrix);
    }
}

/*
 * Checks carrying, delivering, throwing and chores for the player's pick script and its helper
 * components in the level from Load(1). Each test builds its objects with Make or Box. It drives
 * the scripts through public methods, or through SendMessage to their private collision and
 * trigger handlers. It then advances time with Run and checks animator flags, visibility,
 * transforms and the values returned by Counter. The Run amounts matter because the stub runs
 * coroutines and deferred destruction frame by frame.
 */
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CarryTests : GameTest
{
    static Animator Body => Gm.Character.GetComponent<Animator>();

    static bool Locked => Find<vTopDownController>("Character").LockMovement;

    static GameObject Box(string name, int layer = 15)
    {
        var box = Make(name);
        box.layer = layer;
        box.AddComponent<Rigidbody>();
        box.AddComponent<BoxCollider>();
        return box;
    }

    [Fact]
    public void PickedObjectIsCarriedThenReleased()
    {
        Load(1);
        var pick = Player;
        var planter = Box("planter");
        var type = planter.AddComponent<PickType>();
        (pick.FinalPoints, pick.SummaryPoints) = (new[] { Make("Goal", null, false) }, new[] { "Plant it by the door" });
        var picked = Counter(pick.Object_Picked);
        // SendMessage reaches the private handlers of every script on the player, passing a
        // Collision whose other object is the planter.
        void Touch(string message) => pick.gameObject.SendMessage(message, new Collision(planter));
        Touch("OnCollisionEnter");
        Assert.True(Shown("CarBTN"));
        Touch("OnCollisionExit");
        Assert.False(Shown("CarBTN") || pick.CurrentBox != null);
        Touch("OnCollisionEnter");
        Assert.Same(planter, pick.CurrentBox);
        pick.PickObjectAnimation();
        Assert.True(Body.GetBool("PickTable") && Locked && !Shown("CarBTN"));
        // The first ObjectPicked attaches the planter beside the hand, under RightHand's parent
        // rather than the hand itself. It gets a fixed local pose and quarter scale, and its
        // physics are frozen. The goal and arrow come up, the event fires once and movement
        // unlocks.
        pick.ObjectPicked();
        Assert.Same(pick.RightHand.transform.parent, planter.transform.parent);
        Near(new Vector3(-0.044f, 0.591f, -0.053f), planter.transform.localPosition);
        Near(new Vector3(0.25f, 0.25f, 0.25f), planter.transform.localScale);
        Assert.True(planter.GetComponent<Rigidbody>().isKinematic && !planter.GetComponent<BoxCollider>().enabled && type.CanTrigger && Shown("Goal") && Shown("CarBTN"));
        // GameObject.Find only sees active objects, so this lookup depends on the pick having
        // shown the Goal.
        Assert.Same(GameObject.Find("Goal"), pick.Arrow.GetComponent<LookAt>().target);
        Assert.Equal("Plant it by the door", pick.SummaryText.text);
        Assert.Equal((1, false), (picked(), Locked));
        // A second call releases the planter: it is unparented and its Rigidbody stops being
        // kinematic.
        pick.ObjectPicked();
        Assert.Null(planter.transform.parent);
        Assert.False(planter.GetComponent<Rigidbody>().isKinematic || Shown("CarBTN"));
    }

    [Fact]
    public void CarriedObjectCountsOnceOnTheGoalAndFailsOnTheGround()
    {
        Load(1);
        var box = Box("crate").AddComponent<PickType>();
        box.CanTrigger = true;
        var success = Counter(box.Success);
        Run(0.02f);
        // Hitting an object named Table on layer 16 counts as the delivery. Both the delivered
        // count and the Success event end at one.
        box.gameObject.SendMessage("OnCollisionEnter", new Collision(Box("Table", 16)));
        Run(0.02f);
        // GetComponent skips destroyed components, and Destroy takes effect only at the end of a
        // frame. That is why the Run before this check is needed.
        Assert.Null(box.gameObject.GetComponent<PickType>());
        Assert.Equal((1, 1), (Gm.BoxesDelivered, success()));
        var dropped = Box("vase").AddComponent<PickType>();
        (dropped.CanTrigger, dropped.Character, dropped.PlayerUI) = (true, Gm.Character, Gm.PlayerUI);
        Run(0.02f);
        dropped.ChangeTypeEnum();
        Assert.Equal(PickType.CarType.OnGround, dropped.C_Type);
        dropped.gameObject.SendMessage("OnCollisionEnter", new Collision(Make("Floor")));
        Assert.True(Body.GetBool("GameOver") && !Shown("PlayerUI"));
        // The score is still 0 at 3.98 seconds and becomes 1 at 4.00, so the game-over result
        // arrives four seconds after the fall.
        Run(3.98f);
        Assert.Equal(0, Gm.GameOverScore);
        Run(0.02f);
        Assert.Equal(1, Gm.GameOverScore);
    }

    [Fact]
    public void CubeDeliveredOnceToTheDropPoint()
    {
        Load(1);
        var cube = Box("Cube");
        cube.tag = "CubeDrop";
        cube.AddComponent<bl_MiniMapItem>();
        Player.CurrentBox = cube;
        var point = Make("DropPoint").AddComponent<ObjectDelivered>();
        point.PickObjectsObject = Gm.Character;
        var drops = Counter(point.Cube_Drop);
        // The trigger fires twice in one frame, yet exactly one drop is expected, so a repeated
        // entry must not deliver again.
        point.gameObject.SendMessage("OnTriggerEnter", cube.GetComponent<BoxCollider>());
        point.gameObject.SendMessage("OnTriggerEnter", cube.GetComponent<BoxCollider>());
        Run(0.02f);
        Assert.Equal(1, drops());
        // The Minimap item's removal only shows after the Run above, because destruction is
        // deferred.
        Assert.Equal(("Untagged", "Untagged"), (cube.tag, point.tag));
        Assert.False(cube.activeSelf || point.enabled || Shown("CarBTN"));
        Assert.Null(Player.CurrentBox);
        Assert.Null(cube.GetComponent<bl_MiniMapItem>());
    }

    [Theory]
    [InlineData("Car")]
    [InlineData("Human")]
    public void ThrowReleasesTheHeldObjectUpright(string tag)
    {
        Load(1);
        var pick = Player;
        var held = Box("Held");
        held.tag = tag;
        // The held object starts as if carried: Pick set, kinematic and parented to the right
        // hand. The 20 and 40 degree tilt is assigned after parenting, so it is a world rotation.
        held.AddComponent<Animator>().SetBool("Pick", true);
        held.GetComponent<Rigidbody>().isKinematic = true;
        held.transform.parent = pick.RightHand.transform;
        held.transform.rotation = Quaternion.Euler(20, 0, 40);
        // A yaw of 90 turns the player's forward from +z to +x. The expected Car velocity of (7,
        // 2, 0) is 7 along that forward plus 2 up.
        pick.transform.rotation = Quaternion.Euler(0, 90, 0);
        var picked = Counter(pick.Object_Picked);
        // With CurrentBox still empty, a click does nothing and the counter stays at 0.
        pick.PickObjectsWithClick();
        Assert.Equal(0, picked());
        (pick.CurrentBox, pick.PickOption) = (held, false);
        Body.SetFloat("PickCrate", 1);
        pick.PickObjectsWithClick();
        Near(tag == "Car" ? new Vector3(7, 2, 0) : Vector3.zero, held.GetComponent<Rigidbody>().velocity);
        Assert.Equal(tag == "Car" ? 1 : 0, Body.GetFloat("PickCrate"));
        Assert.Equal(tag == "Car", held.GetComponent<Animator>().GetBool("Pick"));
        Assert.Null(held.transform.parent);
        // Either way the object ends upright with the player's yaw of 90 and the tilts removed.
        Near(new Vector3(0, 90, 0), held.transform.eulerAngles);
        Assert.False(held.GetComponent<Rigidbody>().isKinematic || Shown("CarBTN"));
        Assert.True(held.GetComponent<Rigidbody>().useGravity && held.GetComponent<BoxCollider>().enabled);
        Assert.Equal(1, picked());
    }

    [Fact]
    public void CheckpointFiresThenHides()
    {
        Load(1);
        var point = Box("Checkpoint", 0);
        Make("Marker", point);
        point.AddComponent<Animator>();
        var item = point.AddComponent<bl_MiniMapItem>();
        var script = point.AddComponent<PointsScript>();
        (script.TagsToTrigger, script.AllowLoading, script.Loading) = (new[] { "Player" }, true, Gm.Loading);
        var invoked = Counter(script.Point_Invoke);
        // The expected yaw of 90 matches looking from the origin toward the character at (5, 0,
        // 0), which lies along +x.
        Gm.Character.transform.position = new Vector3(5, 0, 0);
        point.SendMessage("OnTriggerEnter", Gm.Character.AddComponent<CapsuleCollider>());
        Assert.True(Shown("Loading"));
        Assert.False(item.enabled || point.GetComponent<BoxCollider>().enabled);
        script.AnimationPlay("Wave");
        Assert.Equal(90, point.transform.eulerAngles.y, 3);
        Assert.True(point.GetComponent<Animator>().GetBool("Wave"));
        Run(0.5f);
        Assert.Equal(1, invoked());
        Assert.False(Shown("Marker") || Shown("Checkpoint"));
    }

    [Fact]
    public void TalkingTurnsTheSpeakerAboutYAndLocksThePlayer()
    {
        Load(1);
        var pick = Player;
        var talker = Make("Talker");
        talker.tag = "Talk";
        talker.AddComponent<Animator>();
        // The talker stands 2 up and 5 along +z. It is expected to reach yaw 180 with no pitch, so
        // only its turn about Y changes despite the height.
        talker.transform.position = new Vector3(0, 2, 5);
        var talk = Counter(pick.Talk);
        pick.gameObject.SendMessage("OnCollisionEnter", new Collision(talker));
        Assert.True(talker.GetComponent<Animator>().GetBool("InfTalk"));
        Near(new Vector3(0, 180, 0), talker.transform.eulerAngles);
        Assert.True(Locked);
        Assert.Equal(1, talk());
        // The player also stays level: all angles are expected to be zero although the talker is 2
        // units up.
        pick.LookAtObject(talker);
        Near(Vector3.zero, pick.transform.eulerAngles);
    }

    [Fact]
    public void WashingFadesDirtIntoFoamThenRinses()
    {
        Load(1);
        var pick = Player;
        pick.Dirt = new[] { Make("Dirt").AddComponent<SpriteRenderer>() };
        pick.Foam = new[] { Make("Foam").AddComponent<SpriteRenderer>() };
        pick.Foam[0].color = new Color(1, 1, 1, 0);
        pick.Bubbles = Make("Bubbles", null, false);
        pick.Spray.gameObject.SetActive(true);
        var washed = Counter(pick.Wash_Trigger);
        pick.WashCar();
        Assert.True(Body.GetBool("Wash"));
        Assert.False(pick.Spray.interactable || pick.CarBTN.interactable);
        Run(1f);
        Assert.Equal((0.9f, 0.1f), (pick.Dirt[0].color.a, pick.Foam[0].color.a));
        Assert.True(Shown("Bubbles"));
        // Twelve seconds in all at 0.1 per second: the dirt alpha is not clamped and reaches 1 -
        // 12 × 0.1 = -0.2.
        Run(11f);
        Assert.Equal(1, washed());
        Assert.Equal(-0.2f, pick.Dirt[0].color.a, 4);
        Assert.False(Body.GetBool("Wash") || Shown("Spray"));
        Assert.True(pick.Spray.interactable && pick.CarBTN.interactable);
        pick.WashCar();
        Run(1f);
        Assert.Equal(1.1f, pick.Foam[0].color.a, 4);
        Assert.False(Shown("Bubbles"));
    }

    [Fact]
    public void VacuumingFadesTheSeatInTwelveTicks()
    {
        Load(1);
        var pick = Player;
        var seat = Box("Seat", 0);
        seat.tag = "ToiletSeat";
        var stain = Make("Stain", seat).AddComponent<SpriteRenderer>();
        pick.gameObject.SendMessage("OnTriggerEnter", seat.GetComponent<BoxCollider>());
        Assert.True(Shown("Spray") && Locked);
        pick.gameObject.SendMessage("OnTriggerExit", seat.GetComponent<BoxCollider>());
        Assert.False(Shown("Spray") || Locked);
        pick.gameObject.SendMessage("OnTriggerEnter", seat.GetComponent<BoxCollider>());
        var done = Counter(pick.Wash_Trigger);
        pick.VacuumCleaner();
        // The stain fades 0.1 a second without clamping, so it is at 1 - 11 × 0.1 = -0.1 after
        // eleven seconds. The done event waits for the twelfth second.
        Run(11f);
        Assert.Equal(-0.1f, stain.color.a, 4);
        Assert.Equal(0, done());
        Run(1f);
        Assert.Equal(1, done());
        Assert.False(Body.GetBool("Vacuum") || Locked);
    }

    [Fact]
    public void SecondPaintPressCompletesTheMission()
    {
        Load(1);
        var pick = Player;
        pick.WallPaint = Make("Wall").AddComponent<Image>();
        pick.WallPaint.color = new Color(1, 1, 1, 0);
        pick.PaintWall();
        Run(3f);
        Assert.Equal(0.5f, pick.WallPaint.color.a, 4);
        Assert.True(pick.Spray.interactable);
        Assert.Equal(0, Gm.MissionsCompleted);
        pick.PaintWall();
        Run(3f);
        Assert.Equal(1, Gm.MissionsCompleted);
        // A third press must not count the mission again.
        pick.PaintWall();
        Run(3f);
        Assert.Equal(1, Gm.MissionsCompleted);
    }

    [Fact]
    public void DigThenPlant()
    {
        Load(1);
        var pick = Player;
        var finished = Counter(pick.Anim_Finish);
        var puzzle = Counter(pick.Puzzle_Invoke);
        // DigHole has two stages. The first plays HammerOpen and shows the Bow Seeds summary two
        // seconds later. The second plays plant and then raises Anim_Finish once.
        pick.DigHole();
        Assert.True(Body.GetBool("HammerOpen"));
        Run(2f);
        Assert.Equal("Bow Seeds", pick.SummaryText.text);
        pick.DigHole();
        Assert.True(Body.GetBool("plant"));
        Run(2f);
        Assert.Equal(1, finished());
        pick.PuzzleGame();
        Assert.Equal(1, puzzle());
    }
}

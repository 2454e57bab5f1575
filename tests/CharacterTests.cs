/*
 * Each test plays input lines into its scene and then asserts on the animator's parameters and
 * layer weights, the rigidbody, the transforms and the camera. The Float, Bool and Layer helpers
 * read the animator by parameter name or layer index. As the tests use them, layer 1 follows
 * crouching, 2 height above the ground, 3 swimming and 4 the sword. Tolerances such as 0.05 leave
 * room for values that are still easing toward their target.
 */
using UnityEngine;
using Xunit;

// The stand-in's scene is one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays input lines in a fresh example scene, as the example does.
public class CharacterTests
{
    /// <summary>
    /// xUnit builds a new instance of the class for each test, so every Fact gets its own scene.
    /// </summary>
    private readonly ExampleScene scene = new ExampleScene();

    private float Float(string name)
    {
        return scene.animator.GetFloat(name);
    }

    private bool Bool(string name)
    {
        return scene.animator.GetBool(name);
    }

    private float Layer(int layerIndex)
    {
        return scene.animator.GetLayerWeight(layerIndex);
    }

    [Fact]
    public void WalksRunsAndStrafesRelativeToTheCamera()
    {
        scene.Play("30, Vertical=1");
        Assert.Equal(1f, Float("Speed Input"), 0.1f);
        scene.Play("60, Vertical=1, Fire2");
        Assert.Equal(2f, Float("Speed Input"), 0.1f);
        scene.Play("60, Horizontal=-1");
        Assert.Equal(-1f, Float("Strafe Input"), 0.1f);
        // The camera starts on the character's right, a quarter turn from its back.
        Assert.Equal(-2f, Float("Rotation Input"), 0.1f);
        // These are the same 45 lines of Mouse X=1 that put the camera behind the character in the
        // orbit test, so once the camera is behind, Rotation Input settles back to 0.
        scene.Play("45, Mouse X=1");
        scene.Play("60");
        Assert.Equal(0f, Float("Rotation Input"), 0.1f);
    }

    [Fact]
    public void CrouchTogglesOnEachPress()
    {
        // A 5-line press followed by 20 idle lines raises layer 1, and a second press lowers it
        // again, so crouch follows each press rather than a held button.
        scene.Play("5, Fire3");
        scene.Play("20");
        Assert.Equal(1f, Layer(1), 0.05f);
        scene.Play("5, Fire3");
        scene.Play("20");
        Assert.Equal(0f, Layer(1), 0.05f);
    }

    [Fact]
    public void JumpCrouchesFirstThenLeavesTheGround()
    {
        // One line of Jump gives no upward speed yet but already raises the crouch layer past 0.3,
        // so the jump begins with a crouch. Ten more lines give both the body and the Vertical
        // Velocity parameter exactly 5.
        scene.Play("1, Jump");
        Assert.Equal(0f, scene.body.velocity.y);
        Assert.True(Layer(1) > 0.3f);
        scene.Play("10, Jump");
        Assert.Equal(5f, scene.body.velocity.y);
        Assert.Equal(5f, Float("Vertical Velocity"));
    }

    [Fact]
    public void AirWeightHighAboveTheGround()
    {
        // Held 1.5 above the ground, layer 2 reaches 1, and back on the ground it returns to 0.
        scene.Play("30, pos=0 1.5 0");
        Assert.Equal(1f, Layer(2), 0.05f);
        scene.Play("30, pos=0 0 0");
        Assert.Equal(0f, Layer(2), 0.05f);
    }

    [Fact]
    public void SwimsInThePoolAndStopsOutOfIt()
    {
        // At 0 -3 7.5 the character is under water. Drag is 5 and gravity is off at once, while
        // layer 3 starts at 0 and only nears 1 after 55 more lines.
        scene.Play("45, pos=0 -3 7.5");
        Assert.True(scene.character.IsUnderwater());
        Assert.Equal(5f, scene.body.drag);
        Assert.False(scene.body.useGravity);
        Assert.Equal(0f, Layer(3));
        scene.Play("55");
        Assert.Equal(1f, Layer(3), 0.05f);
        // In water, Jump drives Swim Vertical Input toward 1 and Fire3 toward -1, instead of
        // jumping and crouching.
        scene.Play("30, Jump");
        Assert.True(Float("Swim Vertical Input") > 0.9f);
        scene.Play("60, Fire3");
        Assert.True(Float("Swim Vertical Input") < -0.9f);
        scene.Play("60, pos=0 0 0");
        Assert.False(scene.character.IsUnderwater());
        Assert.Equal(0f, scene.body.drag);
        Assert.True(scene.body.useGravity);
        Assert.Equal(0f, Layer(3), 0.05f);
    }

    [Fact]
    public void GrabsTheLedgeFromTheWaterAndClimbsOut()
    {
        // The grab puts the right hand within 0.05 of 0 0 10 plus danglePositionOffset, with no
        // vertical speed. Jump with Vertical=1 then switches Dangle to Climb. The climb still
        // holds after 1 + 88 lines and is over 3 lines later, leaving the character at ground
        // height past z 10.5.
        scene.Play("10, pos=0 -2.5 9.5");
        scene.Play("30, Jump");
        Assert.True(Bool("Dangle"));
        Assert.True(Vector3.Distance(scene.rightHand.position, new Vector3(0f, 0f, 10f) + scene.character.danglePositionOffset) < 0.05f);
        Assert.Equal(0f, scene.body.velocity.y);
        scene.Play("1, Jump, Vertical=1");
        Assert.True(Bool("Climb"));
        Assert.False(Bool("Dangle"));
        scene.Play("88");
        Assert.True(Bool("Climb"));
        scene.Play("3");
        Assert.False(Bool("Climb"));
        Assert.Equal(0f, scene.character.transform.position.y, 0.05f);
        Assert.True(scene.character.transform.position.z > 10.5f);
    }

    [Fact]
    public void PicksUpTheSwordAndFights()
    {
        // Fire1 at 1.5 0 0 sets Sword and Stance, and play= forces the pick-up state. After 10
        // lines the hand is within 0.4 of 2 0 0 but does not hold the sword yet; 10 more lines
        // make the hand its parent.
        scene.Play("5, pos=1.5 0 0, Fire1");
        Assert.True(Bool("Sword"));
        Assert.True(Bool("Stance"));
        scene.Play("10, play=Stand.Pick Up Sword");
        Assert.True(Vector3.Distance(scene.rightHand.position, new Vector3(2f, 0f, 0f)) < 0.4f);
        Assert.NotEqual(scene.rightHand, scene.sword.parent);
        scene.Play("10");
        Assert.Equal(scene.rightHand, scene.sword.parent);
        scene.Play("5, play=Stand.Sword Movement");
        scene.Play("60");
        Assert.True(Bool("Stance"));
        Assert.False(Bool("Sword"));
        // A later Fire1 sets Sword again. Stance outlasts 145 lines and is gone after 25 more,
        // leaving layer 4 at about 0.6.
        scene.Play("5, Fire1");
        Assert.True(Bool("Sword"));
        scene.Play("145");
        Assert.True(Bool("Stance"));
        scene.Play("25");
        Assert.False(Bool("Stance"));
        Assert.Equal(0.6f, Layer(4), 0.05f);
    }

    [Fact]
    public void CameraOrbitsZoomsAndComesInFrontOfAWall()
    {
        // With the camera starting on the character's right, a quarter turn brings it behind, so x
        // goes to 0 and z becomes -start.x. Ten lines of Mouse Y=1 lower it by 1, and scrolling by
        // -1 then settling leaves the distance at 10.
        scene.Play("30");
        Vector3 start = scene.characterCamera.transform.position;
        scene.Play("45, Mouse X=1");
        scene.Play("1");
        Vector3 behind = scene.characterCamera.transform.position;
        Assert.Equal(0f, behind.x, 0.05f);
        Assert.Equal(-start.x, behind.z, 0.05f);
        scene.Play("10, Mouse Y=1");
        Assert.Equal(start.y - 1f, scene.characterCamera.transform.position.y, 0.05f);
        scene.Play("30, Mouse ScrollWheel=-1");
        scene.Play("50");
        Assert.Equal(10f, scene.characterCamera.currentDistance, 0.05f);
        // After turning back to the right with the character at x 3, the camera's x stays between
        // 3 and 5.
        scene.Play("45, Mouse X=-1");
        scene.Play("30, pos=3 0 0");
        Assert.InRange(scene.characterCamera.transform.position.x, 3f, 5f);
    }

    [Fact]
    public void NoJumpInTheAirAndAFastLandingCrouches()
    {
        // One line falling at 5 from 0.3 above the ground sets layer 1 exactly to 1. At height 2,
        // Jump gives no upward speed.
        scene.Play("1, pos=0 0.3 0, vel=0 -5 0");
        Assert.Equal(1f, Layer(1));
        scene.Play("5, Fire3");
        scene.Play("10, pos=0 2 0, vel=0 0 0, Jump");
        Assert.Equal(0f, scene.body.velocity.y);
        // In a second scene, a one-line tap of Jump still leads to the full jump speed of 5 on the
        // next line.
        ExampleScene tapped = new ExampleScene();
        tapped.Play("1, Jump");
        tapped.Play("1");
        Assert.Equal(5f, tapped.body.velocity.y);
    }

    [Fact]
    public void WaterJumpsOutOnlyNearTheSurface()
    {
        // At depth -2.8 Jump leaves the body swimming with drag 5. At -2 it gives an upward speed
        // of 3 and clears the drag.
        scene.Play("5, pos=0 -2.8 7.5, Jump");
        Assert.Equal(0f, scene.body.velocity.y);
        Assert.Equal(5f, scene.body.drag);
        scene.Play("1, pos=0 -2 7.5, Jump");
        Assert.Equal(3f, scene.body.velocity.y);
        Assert.Equal(0f, scene.body.drag);
    }

    [Fact]
    public void LedgeIsLetGoWithJumpOrFromAfar()
    {
        // Jump at z 7 grabs nothing, while at 9.5 it grabs. One line without Jump lets go, and so
        // does being moved to 0 -3 5.5 while holding Jump.
        scene.Play("30, pos=0 -2.5 7, Jump");
        Assert.False(Bool("Dangle"));
        scene.Play("30, pos=0 -2.5 9.5, Jump");
        Assert.True(Bool("Dangle"));
        scene.Play("1");
        Assert.False(Bool("Dangle"));
        scene.Play("30, pos=0 -2.5 9.5, Jump");
        scene.Play("1, pos=0 -3 5.5, Jump");
        Assert.False(Bool("Dangle"));
    }

    [Fact]
    public void SwordOutOfReachIsNotPickedUp()
    {
        // Fire1 neither picks up the sword from 0.5 0 0 nor from 2 0.5 0, so the sword stays
        // unparented.
        scene.Play("5, pos=0.5 0 0, Fire1");
        Assert.False(Bool("Stance"));
        scene.Play("5, pos=2 0.5 0, Fire1");
        Assert.False(Bool("Stance"));
        Assert.Null(scene.sword.parent);
    }

    [Fact]
    public void CameraStaysWithinItsBoundsAndWaterDoesNotPullItIn()
    {
        // Scrolling in stops the distance at 3. Mouse Y=-3 holds the height at exactly 12 and it
        // settles to 11; Mouse Y=3 settles it to -4. Under water, the camera stays above -0.2.
        scene.Play("30, Mouse ScrollWheel=1");
        Assert.Equal(3f, scene.characterCamera.currentDistance, 0.05f);
        scene.Play("100, Mouse Y=-3");
        Assert.Equal(12f, scene.characterCamera.height);
        scene.Play("50");
        Assert.Equal(11f, scene.characterCamera.height, 0.05f);
        scene.Play("100, Mouse Y=3");
        scene.Play("50");
        Assert.Equal(-4f, scene.characterCamera.height, 0.05f);
        scene.Play("100, Mouse Y=-1");
        scene.Play("50, pos=0 -2 7.5");
        Assert.True(scene.characterCamera.transform.position.y > -0.2f);
    }
}

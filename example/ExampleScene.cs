// The host's part, as Unity and its player would play it: the scene, the player's input and the frames.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Builds one fixed scene and drives it a line at a time: Play applies the line's input and
/// overrides, runs Engine frames, and answers with Describe's readout.
/// </summary>
public class ExampleScene
{
    /// <summary>
    /// Seconds given to each Engine.Frame call, so 50 frames advance Time.time by 1.
    /// </summary>
    public const float frameTime = 0.02f;

    public Character3rdPerson character;

    public CharacterCamera characterCamera;

    public Animator animator;

    public Rigidbody body;

    /// <summary>
    /// Kept so Describe can tell whether the sword has been parented to this hand.
    /// </summary>
    public Transform rightHand;

    public Transform sword;

    // Ground to z 5, a pool from z 5 to 10 (floor at y -3, water's surface at -0.2), the ledge beyond it at y 0,
    // a wall from x 5 to 6, and the sword at (2, 0, 0). The character stands at the origin, facing the ledge.
    public ExampleScene()
    {
        // Resets the engine's clock and held input and empties its object list.
        Engine.NewScene();
        GameObject characterObject = new GameObject("Character");
        animator = characterObject.AddComponent<Animator>();
        CapsuleCollider capsule = characterObject.AddComponent<CapsuleCollider>();
        // A centre of 0.9 with a height of 1.8 spans from the character's feet at y 0 up to 1.8.
        capsule.center = new Vector3(0f, 0.9f, 0f);
        capsule.radius = 0.3f;
        capsule.height = 1.8f;
        body = characterObject.AddComponent<Rigidbody>();
        character = characterObject.AddComponent<Character3rdPerson>();
        AddChild(characterObject, "Body", Vector3.zero).AddComponent<SkinnedMeshRenderer>().bounds = new Bounds(new Vector3(0f, 0.9f, 0f), new Vector3(0.5f, 1.8f, 0.3f));
        // The hands are named as HumanBodyBones members because the Animator stub's
        // GetBoneTransform finds a bone by its child's name.
        AddChild(characterObject, "LeftHand", new Vector3(-0.35f, 0.8f, 0f));
        rightHand = AddChild(characterObject, "RightHand", new Vector3(0.35f, 0.8f, 0f)).transform;
        GameObject cameraObject = new GameObject("Camera");
        characterCamera = cameraObject.AddComponent<CharacterCamera>();
        characterCamera.character = characterObject.transform;
        character.relativeCamera = cameraObject.transform;
        // Each box is centred on its position, so the ground (y -4 to 0, z -10 to 5) and the ledge
        // (z 10 to 20) have their tops at y 0, and the pool floor's top is at -3.
        AddBox("Ground", new Vector3(0f, -2f, -2.5f), new Vector3(20f, 4f, 15f));
        AddBox("Pool Floor", new Vector3(0f, -3.5f, 7.5f), new Vector3(20f, 1f, 5f));
        AddBox("Ledge", new Vector3(0f, -2f, 15f), new Vector3(20f, 4f, 10f));
        AddBox("Wall", new Vector3(5.5f, 2f, 0f), new Vector3(1f, 4f, 10f));
        // A slab from y -0.3 to -0.2 over the pool; as a trigger it is still returned by the
        // Physics stub's RaycastAll.
        BoxCollider water = AddBox("Water", new Vector3(0f, -0.25f, 7.5f), new Vector3(20f, 0.1f, 5f));
        water.isTrigger = true;
        water.gameObject.tag = "Water";
        // Spans y 0 to 0.05, so it lies on the ground, and z -0.5 to 0.5.
        BoxCollider swordCollider = AddBox("Sword", new Vector3(2f, 0.025f, 0f), new Vector3(0.1f, 0.05f, 1f));
        swordCollider.gameObject.tag = "Sword";
        swordCollider.gameObject.AddComponent<Rigidbody>();
        sword = swordCollider.transform;
    }

    private static GameObject AddChild(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    private static BoxCollider AddBox(string name, Vector3 position, Vector3 size)
    {
        GameObject box = new GameObject(name);
        box.transform.position = position;
        BoxCollider collider = box.AddComponent<BoxCollider>();
        collider.size = size;
        return collider;
    }

    // "frames, NAME=NUMBER (an axis), pos=X Y Z, vel=X Y Z, play=STATE, BUTTON, ...": what the line doesn't name is let go.
    public string Play(string line)
    {
        // Given "40, Horizontal=0.5, Fire1", frames is 40, axes holds Horizontal at 0.5 and
        // buttons holds Fire1; the 40 frames then run 0.8 seconds.
        string[] fields = line.Split(',');
        // A bad frame count returns an error before anything in the scene changes; a bad number in
        // a later field throws instead.
        if (!int.TryParse(fields[0].Trim(), out int frames))
        {
            return "not a number of frames: '" + fields[0].Trim() + "'";
        }
        Dictionary<string, float> axes = new Dictionary<string, float>();
        List<string> buttons = new List<string>();
        for (int i = 1; i < fields.Length; i++)
        {
            // Only the first '=' splits the field, and a field with no '=' is taken as a button
            // name.
            string[] pair = fields[i].Split('=', 2);
            string name = pair[0].Trim();
            if (pair.Length == 1)
            {
                buttons.Add(name);
            }
            else if (name == "pos")
            {
                character.transform.position = ParseVector(pair[1]);
            }
            else if (name == "vel")
            {
                body.velocity = ParseVector(pair[1]);
            }
            else if (name == "play")
            {
                animator.Play(pair[1].Trim(), 0, 0f);
            }
            else
            {
                // A repeated axis name keeps its last value.
                axes[name] = float.Parse(pair[1], CultureInfo.InvariantCulture);
            }
        }
        // Hold replaces all input, and Engine.Frame copies it into last frame's set. So a button
        // newly named here is down only on the first frame, and naming it again on the next line
        // keeps it held but not down.
        Input.Hold(axes, buttons);
        // Zero or fewer frames leave the scene as it is and only describe it.
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(frameTime);
        }
        return Describe();
    }

    private static Vector3 ParseVector(string text)
    {
        // Runs of spaces are allowed, components past the third are ignored, and fewer than three
        // throw.
        string[] parts = text.Trim().Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        return new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
    }

    private static string Format(Vector3 vector)
    {
        // Two decimals each: (1.234, 0, -5) gives "(1.23 0.00 -5.00)".
        return string.Format(CultureInfo.InvariantCulture, "({0:0.00} {1:0.00} {2:0.00})", vector.x, vector.y, vector.z);
    }

    private string Describe()
    {
        // Reads the state after the frames. Yaw is the rotation's Euler y angle, the layers are
        // animator layers 1 to 4, and swordInHand needs the sword's parent to be exactly the right
        // hand.
        return string.Format(CultureInfo.InvariantCulture, "t={0:0.00} pos={1} yaw={2:0.0} vel={3} drag={4} gravity={5} underwater={6}", Time.time, Format(character.transform.position), character.transform.rotation.eulerAngles.y, Format(body.velocity), body.drag, body.useGravity, character.IsUnderwater())
            + string.Format(CultureInfo.InvariantCulture, " rotation={0:0.00} speed={1:0.00} strafe={2:0.00} swimVertical={3:0.00} verticalVelocity={4:0.00}", animator.GetFloat("Rotation Input"), animator.GetFloat("Speed Input"), animator.GetFloat("Strafe Input"), animator.GetFloat("Swim Vertical Input"), animator.GetFloat("Vertical Velocity"))
            + string.Format(CultureInfo.InvariantCulture, " sword={0} stance={1} dangle={2} climb={3} layers={4:0.00}/{5:0.00}/{6:0.00}/{7:0.00}", animator.GetBool("Sword"), animator.GetBool("Stance"), animator.GetBool("Dangle"), animator.GetBool("Climb"), animator.GetLayerWeight(1), animator.GetLayerWeight(2), animator.GetLayerWeight(3), animator.GetLayerWeight(4))
            + " swordInHand=" + (sword.parent == rightHand) + " camera=" + Format(characterCamera.transform.position);
    }
}

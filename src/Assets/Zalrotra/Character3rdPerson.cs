/*
 * Drives a third-person character each frame by reading player input, probing the scene with
 * raycasts, and feeding a layered Animator and the Rigidbody. Update runs a fixed sequence: it
 * samples the animator layer states, measures the ground distance, and lets each behaviour step
 * (movement, crouch, jump, air, swim, ledge, sword) write target values, then eases those targets
 * into current values and publishes them. Order matters: Jump and Air read the groundDistance
 * measured earlier in the same frame, and LedgeClimb runs after BasicMovement, Air and Underwater
 * so its dangling overrides of their targets win. Water and sword objects are found by tag only
 * once, in Start.
 */
using System;
using UnityEngine;

[Serializable]
public class Character3rdPerson : MonoBehaviour
{
    [NonSerialized]
    public static int stateSwordMovement = Animator.StringToHash("Stand.Sword Movement");
    [NonSerialized]
    public static int statePickUpSword = Animator.StringToHash("Stand.Pick Up Sword");
    [NonSerialized]
    public static int stateEdgeClimb = Animator.StringToHash("Air.Ledge Climb");
    [NonSerialized]
    public static float gDistanceOffetRelativeToCharHeight = 2f;
    [NonSerialized]
    public static float landingCrouchGroundDistance = 0.5f;
    [NonSerialized]
    public static float landingCrouchVerticalVelocity = -3f;
    [NonSerialized]
    public static float maxJumpGroundDistance = 0.1f;
    [NonSerialized]
    public static float maxJumpVerticalVelocity = 0.1f;
    [NonSerialized]
    public static float lockJumpTime = 0.1f;
    [NonSerialized]
    public static float minAirGroundDistance = 0.4f;
    [NonSerialized]
    public static float waterJumpOutDistance = 1f;
    [NonSerialized]
    public static float waterJumpOutNoDragTime = 1f;
    [NonSerialized]
    public static float characterWaterLevelRelativeToCharHeight = 0.8f;
    [NonSerialized]
    public static float totalClimbTime = 1.8f;
    [NonSerialized]
    public static Vector3 defaultSwordLocalHandPosition = new Vector3(-0.07f, 0.04f, 0.3f);
    [NonSerialized]
    public static Quaternion defaultSwordLocalHandRotation = Quaternion.Euler(0f, 0f, 180f);
    [NonSerialized]
    public static float maxSwordPickupDistance = 1f;
    [NonSerialized]
    public static float maxSwordVerticalDistance = 0.4f;

    public Transform relativeCamera;

    private Animator animator;

    private AnimatorStateInfo standState;

    private AnimatorStateInfo crouchState;

    private AnimatorStateInfo airState;

    private AnimatorStateInfo swimState;

    private CapsuleCollider capsuleCollider;

    private float characterHeight;

    private float characterDepth;

    private Transform leftHand;

    private Transform rightHand;

    private float groundDistanceOffetRayOrigin;

    private float groundDistance;

    private float deltaCameraYAngle;

    /// <summary>
    /// Each current/target/velocity triple follows one pattern: behaviour steps set the target, and
    /// SmoothDampValues moves the current toward it, using the velocity field as SmoothDamp's
    /// carried state.
    /// </summary>
    private float currentRotationInput;

    private float targetRotationInput;

    private float velocityRotationInput;

    public float rotationSmoothTime = 0.5f;

    private float currentSpeedInput;

    private float targetSpeedInput;

    private float velocitySpeedInput;

    public string sprintButton = "Fire2";

    public float speedSmoothTime = 0.5f;

    private float currentImpulse;

    private float targetImpulse;

    private float velocityImpulse;

    private float previousSpeedInput;

    public float impulseSmoothTime = 0.1f;

    private float runImpulseCrouch;

    public float runImpulseCrouchMultiplier = 0.3f;

    private float currentStrafeInput;

    private float targetStrafeInput;

    private float velocityStrafeInput;

    public float strafeSmoothTime = 0.5f;

    private float currentCrouchWeight;

    private float targetCrouchWeight;

    private float velocityCrouchWeight;

    public string crouchButton = "Fire3";

    public float crouchSmoothTime = 0.05f;

    public float jumpVelocity = 5f;

    public string jumpButton = "Jump";

    public float landingJumpCrouchSmoothTime = 0.1f;

    public float minCrouchWeight = 0.5f;

    /// <summary>
    /// Reset to 0 at the start of each Jump and set to 1 while jump is held on the ground without
    /// enough crouch, adding to the crouch target so the character crouches before it leaps.
    /// </summary>
    private float jumpImpulseCrouch;

    /// <summary>
    /// Snapped to 1 on a hard landing and then decayed toward 0; it is added into the crouch target
    /// in SmoothDampValues.
    /// </summary>
    private float currentLandingCrouch;

    private float velocityLandingCrouch;

    public float landingCrouchSmoothTime = 0.5f;

    /// <summary>
    /// Set when jump velocity is applied and cleared once lockJumpTime has passed, so a held button
    /// cannot apply the jump velocity on consecutive frames.
    /// </summary>
    private bool lockJump;

    private float lastJumpTime;

    private float currentAirWeight;

    private float targetAirWeight;

    private float velocityAirWeight;

    public float airSmoothTime = 0.1f;

    private GameObject[] waterObjects;

    private bool underwater;

    private float waterSurfaceDistance;

    public float waterJumpOutVelocity = 3f;

    /// <summary>
    /// During waterJumpOutNoDragTime after a jump out, Underwater leaves targetSwimWeight untouched
    /// and does not push it back to 1.
    /// </summary>
    private float lastWaterJumpOutTime;

    private float characterWaterLevelHeight;

    private float currentSwimWeight;

    private float targetSwimWeight;

    private float velocitySwimWeight;

    public float swimSmoothTime = 0.5f;

    public float waterDrag = 5f;

    private float currentSwimVerticalInput;

    private float targetSwimVerticalInput;

    private float velocitySwimVerticalInput;

    public float swimVerticalSmoothTime = 0.5f;

    private float isDangling;

    /// <summary>
    /// True while hanging from a ledge; it lasts only while the jump button is held and the anchor
    /// stays within 3 units.
    /// </summary>
    private bool dangle;

    /// <summary>
    /// World point where the right hand is held while dangling; it comes from the ledge-top hit,
    /// with x and z replaced by the wall hit when one is found.
    /// </summary>
    private Vector3 dangleHandPosition;

    private Quaternion dangleBodyRotation;

    /// <summary>
    /// Expressed in the character's local space and added to the hand anchor, so the hand sits
    /// relative to the ledge in the body's facing.
    /// </summary>
    public Vector3 danglePositionOffset = new Vector3(0.23f, -0.13f, -0.05f);

    private Vector3 standPositionAfterClimb;

    private float climbStartTime;

    private bool climb;

    /// <summary>
    /// Value of the Animator "Sword" bool: true while attacking, during a pick-up, or within
    /// holdAttackTime of the last attack.
    /// </summary>
    private bool sword;

    private bool stance;

    private bool hasSword;

    private Transform currentSword;

    private bool pickingUpSword;

    private Vector3 pickupSwordPosition;

    private Quaternion pickupSwordRotation;

    /// <summary>
    /// Armed mode in which the character turns toward the camera and cannot crouch; it ends
    /// swordModeTime seconds after lastSwordActionTime.
    /// </summary>
    private bool swordMode;

    private string swordButton = "Fire1";

    private GameObject[] swordObjects;

    public float swordModeTime = 3f;

    private float lastSwordActionTime;

    private float lastAttackTime;

    public float holdAttackTime = 1f;

    private float currentHoldSwordWeight;

    private float targetHoldSwordWeight;

    private float velocityHoldSwordWeight;

    public virtual bool IsUnderwater()
    {
        return underwater;
    }

    public virtual void Start()
    {
        // Sizes come from the skinned mesh's world-space bounds, so they reflect scale and the
        // current pose at Start.
        animator = GetComponent<Animator>();
        capsuleCollider = GetComponent<CapsuleCollider>();
        waterObjects = GameObject.FindGameObjectsWithTag("Water");
        leftHand = animator.GetBoneTransform(HumanBodyBones.LeftHand);
        rightHand = animator.GetBoneTransform(HumanBodyBones.RightHand);
        SkinnedMeshRenderer skinnedMeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
        characterHeight = skinnedMeshRenderer.bounds.size.y;
        characterDepth = skinnedMeshRenderer.bounds.size.z;
        groundDistanceOffetRayOrigin = characterHeight * gDistanceOffetRelativeToCharHeight;
        characterWaterLevelHeight = characterHeight * characterWaterLevelRelativeToCharHeight;
        // The character starts armed only if a direct child of the right-hand bone is tagged
        // "Sword".
        for (int i = 0; i < rightHand.childCount; i++)
        {
            Transform child = rightHand.GetChild(i);
            if (child.tag == "Sword")
            {
                hasSword = true;
                break;
            }
        }
        swordObjects = GameObject.FindGameObjectsWithTag("Sword");
    }

    public virtual void Update()
    {
        PlaybackTime();
        GroundDistance();
        BasicMovement();
        Crouch();
        Jump();
        Air();
        Underwater();
        LedgeClimb();
        Sword();
        // Smoothing and publishing come last, so every target set earlier in this frame reaches
        // the Animator in the same frame.
        SmoothDampValues();
        SetAnimatorValues();
    }

    public virtual void LedgeClimb()
    {
        RaycastHit hit = default(RaycastHit);
        bool hasHit = false;
        // Ledge detection runs only in water: a downward ray from 3.3 up and 0.7 forward takes, in
        // array order, the first non-trigger hit at least 1 unit above the feet as the ledge top.
        if (underwater)
        {
            Ray ray = new Ray(base.transform.TransformPoint(0f, 3.3f, 0.7f), Vector3.down);
            foreach (RaycastHit raycastHit in Physics.RaycastAll(ray))
            {
                if (raycastHit.collider.isTrigger || !(raycastHit.point.y >= base.transform.position.y + 1f))
                {
                    continue;
                }
                hit = raycastHit;
                hasHit = true;
                break;
            }
        }
        if (hasHit && !dangle && Input.GetButton(jumpButton))
        {
            dangle = true;
            dangleHandPosition = hit.point;
            // A horizontal ray from one unit behind the character, 0.1 below the ledge top, finds
            // the wall; the hit nearest the ledge point gives the hand's x/z, and the negated
            // horizontal normal gives a body rotation facing the wall.
            Ray ray = new Ray(new Vector3(base.transform.position.x, hit.point.y - 0.1f, base.transform.position.z) + base.transform.TransformDirection(0f, 0f, -1f), base.transform.forward);
            RaycastHit wallHit = default(RaycastHit);
            bool hasWallHit = false;
            foreach (RaycastHit raycastHit in Physics.RaycastAll(ray))
            {
                if (!(raycastHit.collider == GetComponent<Collider>()))
                {
                    if (!hasWallHit)
                    {
                        wallHit = raycastHit;
                        hasWallHit = true;
                    }
                    float distance = Vector3.Distance(hit.point, raycastHit.point);
                    if (distance < Vector3.Distance(wallHit.point, hit.point))
                    {
                        wallHit = raycastHit;
                    }
                }
            }
            if (hasWallHit)
            {
                dangleHandPosition.x = wallHit.point.x;
                dangleHandPosition.z = wallHit.point.z;
                dangleBodyRotation = Quaternion.LookRotation(-new Vector3(wallHit.normal.x, 0f, wallHit.normal.z));
            }
            // Swim weight is cut to 0 immediately rather than smoothed, so the swim layer doesn't
            // fight the hanging pose.
            currentSwimWeight = 0f;
        }
        if (dangle)
        {
            // If the anchor ends up more than 3 units away, the hold is released and the swim
            // weight snaps back to 1.
            if (Vector3.Distance(dangleHandPosition, base.transform.position) > 3f)
            {
                dangle = false;
                currentSwimWeight = 1f;
            }
            else
            {
                // Lerping toward SetBonePosition's result pulls the root until the right hand
                // reaches the anchor; clearing the movement targets and the velocity keeps input
                // and physics from dragging the body off.
                base.transform.position = Vector3.Lerp(base.transform.position, SetBonePosition(rightHand, dangleHandPosition + base.transform.TransformDirection(danglePositionOffset)), Time.deltaTime * 8f);
                base.transform.rotation = Quaternion.Lerp(base.transform.rotation, dangleBodyRotation, Time.deltaTime * 10f);
                targetSwimWeight = 0f;
                targetAirWeight = 1f;
                targetRotationInput = 0f;
                targetSpeedInput = 0f;
                targetStrafeInput = 0f;
                targetSwimVerticalInput = 0f;
                GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
            if (!Input.GetButton(jumpButton))
            {
                dangle = false;
                targetSwimWeight = 1f;
                targetAirWeight = 0f;
            }
            // Pushing forward past 0.5 probes down from 3 up and 1 forward, keeping hits within
            // 1.5 of the anchor that are closer to it than the pick so far; a hit starts the climb
            // and ends the dangle.
            if (!(Input.GetAxis("Vertical") <= 0.5f) && !climb)
            {
                Ray ray = new Ray(base.transform.TransformPoint(0, 3, 1), Vector3.down);
                RaycastHit climbHit = default(RaycastHit);
                bool hasClimbHit = false;
                foreach (RaycastHit raycastHit in Physics.RaycastAll(ray))
                {
                    if (!(raycastHit.collider == GetComponent<Collider>()) && !raycastHit.collider.isTrigger)
                    {
                        float distance = Vector3.Distance(raycastHit.point, dangleHandPosition);
                        if (!(distance > 1.5f) && !(distance >= Vector3.Distance(climbHit.point, dangleHandPosition)))
                        {
                            climbHit = raycastHit;
                            hasClimbHit = true;
                        }
                    }
                }
                if (hasClimbHit)
                {
                    climb = true;
                    dangle = false;
                    animator.SetBool("Climb", true);
                    climbStartTime = Time.time;
                    standPositionAfterClimb = climbHit.point;
                }
            }
        }
        // Before 40% of totalClimbTime the animation plays alone; after that the root eases toward
        // the standing point, rising 0.3 units per second until 50%.
        if (climb && !(Time.time <= climbStartTime + totalClimbTime * 0.4f))
        {
            base.transform.position = Vector3.Lerp(base.transform.position, standPositionAfterClimb, Time.deltaTime * 6);
            if (!(Time.time >= climbStartTime + totalClimbTime * 0.5f))
            {
                Vector3 position = base.transform.position;
                position.y += 0.3f * Time.deltaTime;
                base.transform.position = position;
            }
            if (!(Time.time <= climbStartTime + totalClimbTime))
            {
                animator.SetBool("Climb", false);
                climb = false;
            }
        }
    }

    public virtual Vector3 SetBonePosition(Transform boneTransform, Vector3 target)
    {
        // Shifts the root by (target − bone), so the bone lands on target if it keeps its offset;
        // root (0,0,0), hand (0.3,1.2,0.4), target (0.3,2,1) gives (0,0.8,0.6).
        return target - boneTransform.position + base.transform.position;
    }

    public virtual void PlaybackTime()
    {
        // Layers 0–3 are stand, crouch, air and swim; only standState is read, by Sword().
        standState = animator.GetCurrentAnimatorStateInfo(0);
        crouchState = animator.GetCurrentAnimatorStateInfo(1);
        airState = animator.GetCurrentAnimatorStateInfo(2);
        swimState = animator.GetCurrentAnimatorStateInfo(3);
    }

    public virtual void GroundDistance()
    {
        Ray ray = new Ray(base.transform.TransformPoint(0f, groundDistanceOffetRayOrigin, 0f), Vector3.down);
        // Stays +Infinity when nothing is hit, which sets the air target to 1 and blocks jumping.
        groundDistance = float.PositiveInfinity;
        foreach (RaycastHit raycastHit in Physics.RaycastAll(ray))
        {
            // Subtracting the origin offset makes the distance relative to the pivot; origin 3.6
            // and a hit at 3.65 give 0.05, close enough to jump.
            float num = raycastHit.distance - groundDistanceOffetRayOrigin;
            if (!raycastHit.collider.isTrigger && !(raycastHit.collider == GetComponent<Collider>()) && !(num >= groundDistance))
            {
                groundDistance = num;
            }
        }
    }

    public virtual void BasicMovement()
    {
        // Signed yaw from the character's facing to the camera's, in −180..180; dividing by 45
        // turns a 90° difference into an input of 2.
        deltaCameraYAngle = Mathf.DeltaAngle(Quaternion.LookRotation(base.transform.forward).eulerAngles.y, Quaternion.LookRotation(relativeCamera.forward).eulerAngles.y);
        targetRotationInput = deltaCameraYAngle / 45f;
        targetSpeedInput = Input.GetAxis("Vertical");
        if (Input.GetButton(sprintButton))
        {
            // Sprint doubles both axes, so the blend inputs range up to ±2.
            targetSpeedInput *= 2f;
        }
        targetStrafeInput = Input.GetAxis("Horizontal");
        if (Input.GetButton(sprintButton))
        {
            targetStrafeInput *= 2f;
        }
    }

    public virtual void Crouch()
    {
        // The button toggles the crouch target; sword mode then forces it to 0 on every frame.
        if (Input.GetButtonDown(crouchButton))
        {
            if (targetCrouchWeight == 1f)
            {
                targetCrouchWeight = 0f;
            }
            else
            {
                targetCrouchWeight = 1f;
            }
        }
        if (swordMode)
        {
            targetCrouchWeight = 0f;
        }
    }

    public virtual void Jump()
    {
        jumpImpulseCrouch = 0f;
        bool flag = false;
        // Holding jump on the ground leaps at once if crouch weight is already above
        // minCrouchWeight; otherwise it adds the crouch impulse, and the leap comes when the
        // button is released.
        if (Input.GetButton(jumpButton) && !(groundDistance >= maxJumpGroundDistance) && !(GetComponent<Rigidbody>().velocity.y >= maxJumpVerticalVelocity) && !(currentCrouchWeight <= minCrouchWeight))
        {
            flag = true;
        }
        else if (Input.GetButton(jumpButton) && !(groundDistance >= maxJumpGroundDistance) && !(GetComponent<Rigidbody>().velocity.y >= maxJumpVerticalVelocity))
        {
            jumpImpulseCrouch = 1f;
        }
        if (Input.GetButtonUp(jumpButton) && !(groundDistance >= maxJumpGroundDistance) && !(GetComponent<Rigidbody>().velocity.y >= maxJumpVerticalVelocity))
        {
            flag = true;
        }
        // No leap while hanging, because the held jump button is what keeps the dangle.
        if (dangle)
        {
            flag = false;
        }
        if (flag && !lockJump)
        {
            Vector3 velocity = GetComponent<Rigidbody>().velocity;
            velocity.y = jumpVelocity;
            GetComponent<Rigidbody>().velocity = velocity;
            lockJump = true;
            lastJumpTime = Time.time;
        }
        if (!(Time.time <= lastJumpTime + lockJumpTime))
        {
            lockJump = false;
        }
        // A hard landing snaps both the landing crouch and the crouch weight to 1, so the crouch
        // shows in this frame rather than after smoothing.
        if (!(groundDistance >= landingCrouchGroundDistance) && !(GetComponent<Rigidbody>().velocity.y >= landingCrouchVerticalVelocity))
        {
            currentLandingCrouch = 1f;
            currentCrouchWeight = 1f;
        }
        else
        {
            currentLandingCrouch = Mathf.SmoothDamp(currentLandingCrouch, 0f, ref velocityLandingCrouch, landingCrouchSmoothTime);
        }
    }

    public virtual void Air()
    {
        // The air layer turns on only when the ground is more than 0.4 below.
        if (!(groundDistance <= minAirGroundDistance))
        {
            targetAirWeight = 1f;
        }
        else
        {
            targetAirWeight = 0f;
        }
    }

    public virtual void Underwater()
    {
        Ray ray = new Ray(base.transform.TransformPoint(0f, characterWaterLevelHeight, 0f), Vector3.up);
        underwater = false;
        RaycastHit hitInfo;
        foreach (GameObject gameObject in waterObjects)
        {
            // The character counts as underwater when its x/z lies strictly inside a Water
            // collider's bounds and the upward probe hits that collider, which means the surface
            // is above the probe; with several matches, the last one sets waterSurfaceDistance.
            if (!(base.transform.position.x >= gameObject.GetComponent<Collider>().bounds.max.x) && !(base.transform.position.x <= gameObject.GetComponent<Collider>().bounds.min.x) && !(base.transform.position.z >= gameObject.GetComponent<Collider>().bounds.max.z) && !(base.transform.position.z <= gameObject.GetComponent<Collider>().bounds.min.z) && gameObject.GetComponent<Collider>().Raycast(ray, out hitInfo, float.PositiveInfinity))
            {
                underwater = true;
                waterSurfaceDistance = hitInfo.distance;
            }
        }
        if (underwater)
        {
            if (!(Time.time <= lastWaterJumpOutTime + waterJumpOutNoDragTime))
            {
                targetSwimWeight = 1f;
            }
            // Drag and no gravity make the character drift and slow in water; leaving the water
            // restores both on every frame.
            GetComponent<Rigidbody>().drag = waterDrag;
            GetComponent<Rigidbody>().useGravity = false;
        }
        else
        {
            targetSwimWeight = 0f;
            GetComponent<Rigidbody>().drag = 0f;
            GetComponent<Rigidbody>().useGravity = true;
        }
        // Jump adds +1 and crouch adds −1, so holding both gives 0.
        targetSwimVerticalInput = 0f;
        if (Input.GetButton(jumpButton))
        {
            targetSwimVerticalInput += 1f;
        }
        if (Input.GetButton(crouchButton))
        {
            targetSwimVerticalInput -= 1f;
        }
        // Near the surface (less than 1 unit above the probe), jump clears drag and sets an upward
        // velocity; swimming is then suppressed for waterJumpOutNoDragTime.
        if (underwater && !(waterSurfaceDistance >= waterJumpOutDistance) && Input.GetButton(jumpButton))
        {
            GetComponent<Rigidbody>().drag = 0f;
            Vector3 velocity = GetComponent<Rigidbody>().velocity;
            velocity.y = waterJumpOutVelocity;
            GetComponent<Rigidbody>().velocity = velocity;
            lastWaterJumpOutTime = Time.time;
        }
    }

    public virtual void Sword()
    {
        if (Input.GetButton(swordButton))
        {
            // While armed, the first held frame enters sword mode; each later held frame in sword
            // mode is an attack and refreshes both timers.
            if (hasSword)
            {
                if (swordMode)
                {
                    sword = true;
                    lastSwordActionTime = Time.time;
                    lastAttackTime = Time.time;
                }
                else
                {
                    stance = true;
                    swordMode = true;
                    lastSwordActionTime = Time.time;
                }
            }
            else
            {
                // Unarmed, each nearby sword loses its Rigidbody and its collider is disabled; a
                // downward ray at the sword's x/z from 1 above the character sets the grab point
                // to the last hit in array order.
                foreach (GameObject gameObject in swordObjects)
                {
                    float num = Vector3.Distance(gameObject.transform.position, base.transform.position);
                    if (!(num >= maxSwordPickupDistance) && !(Mathf.Abs(gameObject.transform.position.y - base.transform.position.y) >= maxSwordVerticalDistance))
                    {
                        sword = true;
                        pickingUpSword = true;
                        currentSword = gameObject.transform;
                        UnityEngine.Object.Destroy(currentSword.GetComponent<Rigidbody>());
                        currentSword.GetComponent<Collider>().enabled = false;
                        stance = true;
                        Ray ray = new Ray(new Vector3(gameObject.transform.position.x, base.transform.position.y + 1f, gameObject.transform.position.z), Vector3.down);
                        foreach (RaycastHit raycastHit in Physics.RaycastAll(ray))
                        {
                            pickupSwordPosition = raycastHit.point;
                        }
                    }
                }
            }
        }
        else
        {
            sword = false;
        }
        if (pickingUpSword)
        {
            // The pick-up follows the Animator: before 30% of the loop, the root moves so the hand
            // reaches the grab point; after that, the sword is parented to the hand and eased into
            // the default grip.
            float num2 = standState.normalizedTime % 1f;
            if (standState.fullPathHash == statePickUpSword)
            {
                if (!(num2 >= 0.3f))
                {
                    base.transform.position = Vector3.Lerp(base.transform.position, SetBonePosition(rightHand, pickupSwordPosition), Time.deltaTime * 5f);
                }
                else
                {
                    currentSword.parent = rightHand;
                    currentSword.localPosition = Vector3.Lerp(currentSword.localPosition, defaultSwordLocalHandPosition, Time.deltaTime * 5f);
                    currentSword.localRotation = Quaternion.Lerp(currentSword.localRotation, defaultSwordLocalHandRotation, Time.deltaTime * 5f);
                }
            }
            // Reaching the sword-movement state ends the pick-up and enters sword mode with a
            // fresh action time.
            if (standState.fullPathHash == stateSwordMovement)
            {
                pickingUpSword = false;
                swordMode = true;
                hasSword = true;
                stance = true;
                lastSwordActionTime = Time.time;
            }
        }
        if (hasSword)
        {
            if (swordMode)
            {
                targetHoldSwordWeight = 0f;
                // Turning by deltaCameraYAngle degrees per second closes the gap in proportion to
                // its size: a 90° gap turns at 90°/s at first.
                base.transform.Rotate(0f, deltaCameraYAngle * Time.deltaTime, 0f);
                if (!(Time.time <= lastSwordActionTime + swordModeTime))
                {
                    swordMode = false;
                    stance = false;
                }
                if (!(Time.time >= lastAttackTime + holdAttackTime))
                {
                    sword = true;
                }
            }
            else
            {
                // Outside sword mode, the hold layer shows at 0.6 so the carried sword stays in a
                // resting grip.
                targetHoldSwordWeight = 0.6f;
            }
        }
        else if (!pickingUpSword)
        {
            targetHoldSwordWeight = 0f;
            stance = false;
        }
        if (dangle)
        {
            targetHoldSwordWeight = 0f;
        }
    }

    public virtual void SmoothDampValues()
    {
        currentRotationInput = Mathf.SmoothDamp(currentRotationInput, targetRotationInput, ref velocityRotationInput, rotationSmoothTime);
        currentSpeedInput = Mathf.SmoothDamp(currentSpeedInput, targetSpeedInput, ref velocitySpeedInput, speedSmoothTime);
        currentStrafeInput = Mathf.SmoothDamp(currentStrafeInput, targetStrafeInput, ref velocityStrafeInput, strafeSmoothTime);
        // The crouch sources are summed and clamped: a toggled crouch of 1 plus a landing crouch
        // of 0.4 gives 1, and standing plus the jump impulse also gives 1.
        currentCrouchWeight = Mathf.SmoothDamp(currentCrouchWeight, Mathf.Clamp01(targetCrouchWeight + jumpImpulseCrouch + currentLandingCrouch + runImpulseCrouch), ref velocityCrouchWeight, crouchSmoothTime);
        currentAirWeight = Mathf.SmoothDamp(currentAirWeight, targetAirWeight, ref velocityAirWeight, airSmoothTime);
        currentSwimWeight = Mathf.SmoothDamp(currentSwimWeight, targetSwimWeight, ref velocitySwimWeight, swimSmoothTime);
        currentSwimVerticalInput = Mathf.SmoothDamp(currentSwimVerticalInput, targetSwimVerticalInput, ref velocitySwimVerticalInput, swimVerticalSmoothTime);
        currentHoldSwordWeight = Mathf.SmoothDamp(currentHoldSwordWeight, targetHoldSwordWeight, ref velocityHoldSwordWeight, 0.2f);
        animator.SetLayerWeight(4, currentHoldSwordWeight);
    }

    public virtual void SetAnimatorValues()
    {
        animator.SetFloat("Rotation Input", currentRotationInput);
        animator.SetFloat("Speed Input", currentSpeedInput);
        animator.SetFloat("Strafe Input", currentStrafeInput);
        animator.SetFloat("Swim Vertical Input", currentSwimVerticalInput);
        animator.SetBool("Sword", sword);
        animator.SetBool("Stance", stance);
        animator.SetBool("Dangle", dangle);
        animator.SetLayerWeight(1, currentCrouchWeight);
        animator.SetLayerWeight(2, currentAirWeight);
        animator.SetLayerWeight(3, currentSwimWeight);
        // Vertical velocity is passed through unsmoothed, straight from the Rigidbody.
        animator.SetFloat("Vertical Velocity", GetComponent<Rigidbody>().velocity.y);
    }
}

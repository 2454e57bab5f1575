/*
 * Orbits the camera around a character in LateUpdate: mouse X sets the yaw angle, mouse Y sets the
 * height, and the scroll wheel sets the distance, each eased or bounded. The camera looks at an
 * offset point plus a smoothed body offset taken from the Animator. If solid geometry other than
 * water or the character lies between that point and the camera, the camera is pulled in to it.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterCamera : MonoBehaviour
{
    [NonSerialized]
    public static float buffer = 1f;

    public Transform character;

    public Vector3 lookAtOffset = new Vector3(0f, 1f, 0f);

    public float currentDistance = 2f;

    private float velocityDistance;

    private float targetDistance;

    public float height = 2f;

    private float heightVelocity;

    private float angle;

    public float mouseSensitivity = 2f;

    private Vector3 smoothLookAtCenter;

    private Vector3 smoothLookAtCenterTarget;

    private Vector3 smoothLookAtCenterVelocity;

    public virtual void Start()
    {
        targetDistance = currentDistance;
    }

    public virtual void LateUpdate()
    {
        // Wraps the yaw into −180..180 so it doesn't grow without bound.
        angle = Mathf.DeltaAngle(0f, angle);
        // Squaring the input while keeping its sign makes small motions finer: a delta of 0.5
        // moves 0.25 × 2 × 0.05 = 0.025.
        height -= Input.GetAxis("Mouse Y") * Input.GetAxis("Mouse Y") * Mathf.Sign(Input.GetAxis("Mouse Y")) * mouseSensitivity * 0.05f;
        float num = -5f;
        float num2 = 12f;
        if (!(height >= num + buffer))
        {
            height = Mathf.SmoothDamp(height, num + buffer, ref heightVelocity, 0.1f);
        }
        targetDistance -= Input.GetAxis("Mouse ScrollWheel") * mouseSensitivity;
        targetDistance = Mathf.Clamp(targetDistance, 3f, 10f);
        currentDistance = Mathf.SmoothDamp(currentDistance, targetDistance, ref velocityDistance, 0.2f);
        if (!(height <= num2 - buffer))
        {
            height = Mathf.SmoothDamp(height, num2 - buffer, ref heightVelocity, 0.1f);
        }
        height = Mathf.Clamp(height, num, num2);
        // The orbit radius shrinks as the camera rises: a distance of 5 at height 10 gives 3, with
        // a floor of 0.1.
        float num3 = Mathf.Max(0.1f, currentDistance - height * 0.2f);
        base.transform.position = character.position + new Vector3(num3 * Mathf.Cos(angle * Mathf.Deg2Rad), height, num3 * Mathf.Sin(angle * Mathf.Deg2Rad));
        Vector3 vector = character.TransformPoint(lookAtOffset);
        smoothLookAtCenterTarget = character.GetComponent<Animator>().bodyPosition - character.position;
        smoothLookAtCenter = Vector3.SmoothDamp(smoothLookAtCenter, smoothLookAtCenterTarget, ref smoothLookAtCenterVelocity, 0.3f);
        base.transform.LookAt(vector + smoothLookAtCenter);
        angle -= Input.GetAxis("Mouse X") * Input.GetAxis("Mouse X") * Mathf.Sign(Input.GetAxis("Mouse X")) * mouseSensitivity;
        RaycastHit hitInfo;
        // An obstruction ray from the look point toward the camera moves the camera to the hit and
        // then 0.1 forward, so it sits in front of the surface.
        if (Physics.Raycast(vector, base.transform.position - vector, out hitInfo, Vector3.Distance(vector, base.transform.position)) && !hitInfo.transform.gameObject.CompareTag("Water") && !(hitInfo.transform == character))
        {
            base.transform.position = hitInfo.point;
            base.transform.position = base.transform.position + base.transform.forward * 0.1f;
        }
    }
}

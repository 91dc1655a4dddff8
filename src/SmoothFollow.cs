/*
 * Each LateUpdate, places a camera distance behind and height above a target and turns it to face
 * the target. It eases yaw and height toward the target's instead of snapping to them. Running in
 * LateUpdate lets the target finish its own movement for the frame first.
 */
using System;
using UnityEngine;


[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
    // The target we are following
    public Transform target;
    // The distance in the x-z plane to the target
    public float distance = 10.0f;
    // the height we want the camera to be above the target
    public float height = 5.0f;

    /// <summary>
    /// Each Lerp fraction is damping times deltaTime, so a value of 2 at 60 fps closes about 3% of
    /// the remaining height gap per frame.
    /// </summary>
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;

    public void LateUpdate()
    {
        // Early out if we don't have a target
        if (target == null)
            return;

        // Calculate the current rotation angles
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;
        // Only yaw is eased, so x and z follow the target at once with no horizontal lag.
        transform.position -= currentRotation * Vector3.forward * distance;

        // Set the height of the camera
        var position = transform.position;
        // Height is applied last, replacing the target's y with the damped value.
        position.y = currentHeight;
        transform.position = position;

        // Always look at the target
        transform.LookAt(target);
    }
}

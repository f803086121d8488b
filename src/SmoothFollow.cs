/*
 * Each late frame, eases the camera's yaw and height toward the target's, puts the camera distance
 * units behind the target along that eased yaw, and aims it at the target plus Offset. LateUpdate
 * runs after every Update call, so the target's movement for this frame is already applied.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
    public Transform target;

    public float distance;

    public float height;

    public float heightDamping;

    public float rotationDamping;

    public Vector3 Offset;

    public SmoothFollow()
    {
        this.distance = 10f;
        this.height = 5f;
        this.heightDamping = 2f;
        this.rotationDamping = 3f;
    }

    public virtual void LateUpdate()
    {
        // With no target assigned, the camera keeps its last pose.
        if (!(this.target)) return;
        var wantedRotationAngle = this.target.eulerAngles.y;
        var wantedHeight = this.target.position.y + this.height;
        var currentRotationAngle = this.transform.eulerAngles.y;
        var currentHeight = this.transform.position.y;
        // LerpAngle takes the shorter way across the 0/360 wrap and clamps its fraction to 1; with
        // damping 3 and a 0.02 s frame, the yaw covers 6% of the remaining gap.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
        this.transform.position = this.target.position;
        // The target's pitch and roll are ignored because the rotation is built from yaw alone.
        this.transform.position = this.transform.position - currentRotation * Vector3.forward * distance;
        // The eased height replaces whatever height the offset produced.
        this.transform.position = new Vector3(this.transform.position.x, currentHeight, this.transform.position.z);
        this.transform.LookAt(this.target.position + this.Offset);
    }
}

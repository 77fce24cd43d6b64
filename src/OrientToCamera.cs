/*
 * Turns the object every frame so it faces the main camera like a billboard, matching the camera's
 * rotation rather than aiming at its position.
 */
using UnityEngine;

public class OrientToCamera : MonoBehaviour {
    private Camera referenceCamera;
    public bool reverseFace = false;

    public enum Axis {up, down, left, right, forward, back}
    public Axis axis = Axis.up;

    public Vector3 GetAxis(Axis refAxis) {
        switch (refAxis) {
            case Axis.down: return Vector3.down;
            case Axis.forward: return Vector3.forward;
            case Axis.back: return Vector3.back;
            case Axis.left: return Vector3.left;
            case Axis.right: return Vector3.right;
        }

        return Vector3.up;
    }

    void Awake() {
        if (!referenceCamera) {
            referenceCamera = Camera.main;
        }
    }

    void Update() {
        // Aiming at a point one unit along the camera's back direction makes the object face the
        // camera, and reverseFace turns it away. The chosen axis, rotated by the camera, is the up
        // hint.
        var targetPos = transform.position + referenceCamera.transform.rotation * (reverseFace ? Vector3.forward : Vector3.back);
        var targetOrientation = referenceCamera.transform.rotation * GetAxis(axis);
        transform.LookAt(targetPos, targetOrientation);
    }
}

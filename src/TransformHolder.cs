/*
 * Snapshot of a transform: Store copies its world position, world rotation and local scale, and
 * Set writes those three values back.
 */
using UnityEngine;

public class TransformHolder {

    private Vector3 position;
    private Quaternion rotation;
    private Vector3 scale;

    public void Store(Transform t)
    {
        position = t.position;
        rotation = t.rotation;
        scale = t.localScale;
    }

    public void Set(Transform t)
    {
        t.position = position;
        t.rotation = rotation;
        t.localScale = scale;
    }
}

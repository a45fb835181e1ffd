/*
 * Stores a snapshot of a world position and rotation, built from explicit values, a Transform or a
 * GameObject; later moves of the source do not change it.
 */
using UnityEngine;

public class PosRot
{
    public Vector3 Position;
    public Quaternion Rotation;

    public PosRot(Vector3 pos, Quaternion rot)
    {
        Position = pos;
        Rotation = rot;
    }

    public PosRot(Transform t)
    {
        Position = t.position;
        Rotation = t.rotation;
    }

    public PosRot(GameObject go)
    {
        Position = go.transform.position;
        Rotation = go.transform.rotation;
    }

}

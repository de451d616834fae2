using UnityEngine;

public static class Vector3Extensions
{
    /// <summary>
    /// x and z of this vector, y of the other.
    /// </summary>
    public static Vector3 XZ(this Vector3 v, Vector3 other)
    {
        return new Vector3(v.x, other.y, v.z);
    }

    public static Vector3 Y(this Vector3 v)
    {
        return new Vector3(0f, v.y, 0f);
    }

    public static Vector3 YZ(this Vector3 v)
    {
        return new Vector3(0f, v.y, v.z);
    }
}

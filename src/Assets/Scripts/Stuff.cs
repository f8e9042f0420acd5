/*
 * Inclusive test for whether Point lies in the rectangle of Size centred on Center, using x and y
 * only; z is ignored.
 */
using UnityEngine;

public class Stuff
{
    public static bool PointInRect(Vector3 Point, Vector3 Center, Vector3 Size)
    {
        if ((Point.x >= (Center.x - (Size.x / 2)))
            && (Point.x <= (Center.x + (Size.x / 2)))
            && (Point.y >= (Center.y - (Size.y / 2)))
            && (Point.y <= (Center.y + (Size.y / 2)))
            )
            return true;
        return false;
    }
}

/*
 * Tile with ID 28 that never collides, reports no grind and gives a target rotation of 28; other
 * checks keep the base defaults.
 */
using UnityEngine;

public class Tile28 : Tile
{

    public Tile28()
    {
    }

    public override int GetTileID()
    {
        return 28;
    }

    public override float GetTargetRotation()
    {
        return 28f;
    }

    public override bool IsGrind(Transform skaterTransform)
    {
        return false;
    }

    public override bool CheckCollision(Transform skaterTransform)
    {
        return false;
    }
}

/*
 * Tile with ID 29 that never collides, reports no grind and gives a target rotation of 29; other
 * checks keep the base defaults.
 */
using UnityEngine;

public class Tile29 : Tile
{

    public Tile29()
    {
    }

    public override int GetTileID()
    {
        return 29;
    }

    public override float GetTargetRotation()
    {
        return 29;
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

/*
 * Tile with ID 27 that never collides, reports no grind and gives a target rotation of 27; other
 * checks keep the base defaults.
 */
using UnityEngine;

public class Tile27 : Tile
{

    public Tile27()
    {
    }

    public override int GetTileID()
    {
        return 27;
    }

    public override float GetTargetRotation()
    {
        return 27f;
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

/*
 * Tile with ID 30 that reports a grind and a target rotation of 30, while its collision check
 * always returns false.
 */
using UnityEngine;

public class Tile30 : Tile
{

    public Tile30()
    {
    }

    public override int GetTileID()
    {
        return 30;
    }

    public override float GetTargetRotation()
    {
        return 30;
    }

    public override bool IsGrind(Transform skaterTransform)
    {
        return true;
    }

    public override bool CheckCollision(Transform skaterTransform)
    {
        return false;
    }
}

/*
 * Empty tile with ID 0 that never collides and keeps every other base default.
 */
using UnityEngine;

public class Tile0 : Tile
{
    public Tile0()
    {
    }

    public override bool CheckCollision(Transform skaterTransform)
    {
        return false;
    }

    public override int GetTileID()
    {
        return 0;
    }
}

/*
 * Slam-only tile: CheckSlam reports a slam whenever the skater's centre x is at or right of the
 * tile's centre, at any height, and it never collides.
 */
using UnityEngine;

public class Tile17 : Tile
{

    public Tile17()
    {
    }

    public override int GetTileID()
    {
        return 17;
    }

    public override bool CheckSlam(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float skaterX = skaterTransform.position.x;

        //check skater collides with this tile's collide face
        if (skaterX >= tileX)
        {
            return true;
        }
        return false;
    }
}

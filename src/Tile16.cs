/*
 * Slam-only tile: CheckSlam reports a slam whenever the skater's centre x is at or left of the
 * tile's centre, at any height, and it never collides.
 */
using UnityEngine;

public class Tile16 : Tile
{

    public Tile16()
    {
    }

    public override int GetTileID()
    {
        return 16;
    }

    public override bool CheckSlam(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float skaterX = skaterTransform.position.x;

        //check skater collides with this tile's collide face
        if (skaterX <= tileX)
        {
            return true;
        }
        return false;
    }
}

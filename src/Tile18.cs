/*
 * Tile whose right half, from its centre x onward, is a surface at the tile's centre height less
 * collisionBuffer. CheckCollision snaps the skater onto it there; CheckSlam reports a slam when
 * the skater's bottom is a further slamBuffer below, without moving it.
 */
using UnityEngine;

public class Tile18 : Tile
{

    public Tile18()
    {
    }

    public override int GetTileID()
    {
        return 18;
    }

    public override bool CheckCollision(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float skaterY = skaterTransform.position.y;
        float skaterX = skaterTransform.position.x;

        //check skater collides with this tile's collide face
        if ((skaterY - skaterHeight / 2f <= tileY - Tile.collisionBuffer)
           && (skaterX >= tileX))
        {
            // Example with tileY 5: a skater at or right of centre whose bottom is at or under 4.3
            // is lifted so its bottom sits at 4.3; a slam needs the bottom at or under 1.6.
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY + skaterHeight / 2f - Tile.collisionBuffer, skaterTransform.position.z);
            return true;
        }
        return false;
    }

    public override bool CheckSlam(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float skaterY = skaterTransform.position.y;
        float skaterX = skaterTransform.position.x;

        //check skater collides with this tile's collide face
        if ((skaterY - skaterHeight / 2f <= (tileY - Tile.collisionBuffer - Tile.slamBuffer))
           && (skaterX >= tileX))
        {
            return true;
        }
        return false;
    }
}

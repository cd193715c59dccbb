/*
 * Right-half ledge: the collision surface is the top edge less collisionBuffer from the centre x
 * rightward, and a slam is reported when the skater's bottom is slamBuffer further below it there.
 */
using UnityEngine;

public class Tile21 : Tile
{

    public Tile21()
    {
    }

    public override int GetTileID()
    {
        return 21;
    }

    public override bool CheckCollision(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float skaterY = skaterTransform.position.y;
        float skaterX = skaterTransform.position.x;

        //check skater collides with this tile's ledge
        if ((skaterY - skaterHeight / 2f <= tileY + tileHeight / 2f - Tile.collisionBuffer)
           && (skaterX >= tileX))
        {
            // Example with tileY 5 and height 4: the surface is 5 + 2 - 0.7 = 6.3, and a slam
            // needs the bottom at or under 6.3 - 2.7 = 3.6.
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY + tileHeight / 2f + skaterHeight / 2f - Tile.collisionBuffer, skaterTransform.position.z);
            return true;
        }
        return false;
    }

    // slam check on ledge
    public override bool CheckSlam(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float skaterY = skaterTransform.position.y;
        float skaterX = skaterTransform.position.x;

        //check skater collides with this tile's collide face
        if ((skaterY - skaterHeight / 2f <= ((tileY + tileHeight / 2f) - Tile.collisionBuffer - Tile.slamBuffer))
           && (skaterX >= tileX))
        {
            return true;
        }
        return false;
    }
}

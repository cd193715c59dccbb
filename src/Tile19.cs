/*
 * Mirror of Tile18's collision: the surface at the tile's centre height less collisionBuffer
 * applies only at or left of the centre x, the skater is snapped onto it, and the tile has no slam
 * check.
 */
using UnityEngine;

public class Tile19 : Tile
{

    public Tile19()
    {
    }

    public override int GetTileID()
    {
        return 19;
    }

    public override bool CheckCollision(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float skaterY = skaterTransform.position.y;
        float skaterX = skaterTransform.position.x;

        //check skater collides with this tile's collide face
        if ((skaterY - skaterHeight / 2f <= tileY - Tile.collisionBuffer)
           && (skaterX <= tileX))
        {
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY + skaterHeight / 2f - Tile.collisionBuffer, skaterTransform.position.z);
            return true;
        }
        return false;
    }
}

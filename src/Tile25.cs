/*
 * Two-level tile: left of the centre x the surface is the top edge less collisionBuffer, right of
 * it the centre height less collisionBuffer, and the skater is snapped onto whichever it reaches.
 * The upper test runs first, so at exactly the centre x the higher surface wins.
 */
using UnityEngine;

public class Tile25 : Tile
{

    public Tile25()
    {
    }

    public override int GetTileID()
    {
        return 25;
    }

    public override bool CheckCollision(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float skaterY = skaterTransform.position.y;
        float skaterX = skaterTransform.position.x;

        //check skater collide with ledge grind, grind and vertical face
        if ((skaterY - skaterHeight / 2f <= tileY + tileHeight / 2f - Tile.collisionBuffer)
            && (skaterX <= tileX))
        {
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY + tileHeight / 2f - Tile.collisionBuffer + skaterHeight / 2f, skaterTransform.position.z);
            return true;
        }
        // face collide - grind
        if ((skaterY - skaterHeight / 2f <= tileY - Tile.collisionBuffer)
           && (skaterX >= tileX))
        {
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY + skaterHeight / 2f - Tile.collisionBuffer, skaterTransform.position.z);
            return true;
        }
        return false;
    }
}

/*
 * Raised surface at the tile's top edge less collisionBuffer, covering only the left half from the
 * centre x leftward; a skater reaching it is snapped on top.
 */
using UnityEngine;

public class Tile20 : Tile
{

    public Tile20()
    {
    }

    public override int GetTileID()
    {
        return 20;
    }

    public override bool CheckCollision(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float skaterY = skaterTransform.position.y;
        float skaterX = skaterTransform.position.x;

        //check skater collides with this tile's collide face
        if ((skaterY - skaterHeight / 2f <= tileY + tileHeight / 2f - Tile.collisionBuffer)
           && (skaterX <= tileX))
        {
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY + tileHeight / 2f + skaterHeight / 2f - Tile.collisionBuffer, skaterTransform.position.z);
            return true;
        }
        return false;
    }
}

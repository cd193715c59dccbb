/*
 * Flat rolling surface at the tile's top edge less collisionBuffer; a skater whose bottom reaches
 * it is snapped so its bottom rests on it.
 */
using UnityEngine;

public class Tile1 : Tile
{

    public Tile1()
    {
    }

    public override bool IsRolling()
    {
        return true;
    }

    public override int GetTileID()
    {
        return 1;
    }

    public override bool CheckCollision(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float skaterY = skaterTransform.position.y;

        //check skater collides with this tile
        if (skaterY - skaterHeight / 2f <= tileY + tileHeight / 2f - Tile.collisionBuffer)
        {
            // Example: a tile centred at y 0 with height 4 puts the surface at 2 - 0.7 = 1.3, so
            // the skater's centre becomes 1.3 plus half its height.
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY + tileHeight / 2f - Tile.collisionBuffer + skaterHeight / 2f, skaterTransform.position.z);
            return true;
        }
        return false;
    }
}

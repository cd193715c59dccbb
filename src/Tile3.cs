/*
 * Slam-only tile that never collides: CheckSlam reports a slam when the skater's bottom is at or
 * below a line falling 1 per 2 of x from half a tile height below the top-left corner, but only
 * past the first third of the tile's width.
 */
using UnityEngine;

public class Tile3 : Tile
{

    public Tile3()
    {
    }

    public override int GetTileID()
    {
        return 3;
    }

    public override bool CheckCollision(Transform skaterTransform)
    {
        return false;
    }

    public override bool CheckSlam(Transform skaterTransform)
    {
        float xStart = tilePos.x - tileWidth / 2f;
        float yStart = tilePos.y + tileHeight / 2f;
        float skaterX = skaterTransform.position.x;
        float skaterY = skaterTransform.position.y - skaterHeight / 2f;
        float relX = skaterX - xStart;
        float relY = yStart - skaterY;
        float triWidth = relX / 2f + tileHeight / 2f;
        if (relY >= triWidth && relX > tileWidth / 3f)
        {
            return true;
        }
        return false;
    }
}

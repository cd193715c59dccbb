/*
 * Non-grind slope rising to the right: the line starts half a tile width below the top at the left
 * edge and reaches the top at the right edge, 1 up per 2 across. A skater whose bottom reaches the
 * line is set so its bottom sits collisionBuffer below it.
 */
using UnityEngine;

public class Tile23 : Tile
{

    public Tile23()
    {
    }

    public override int GetTileID()
    {
        return 23;
    }

    public override float GetTargetRotation()
    {
        return -26;
    }

    public override bool IsGrind(Transform skaterTransform)
    {
        return false;
    }

    public override float GetSlope()
    {
        return -22.5f;
    }

    public override bool CheckCollision(Transform skaterTransform)
    {
        float xStart = tilePos.x - tileWidth / 2f;
        float yStart = tilePos.y + tileHeight / 2f;
        float skaterX = skaterTransform.position.x;
        float skaterY = skaterTransform.position.y - skaterHeight / 2f;
        float relX = skaterX - xStart;
        float relY = yStart - skaterY;
        // Example with width 8, left edge 0 and x 2: (8 - 2) / 2 = 3, so the line is 3 below the
        // top.
        float triWidth = (tileWidth - relX) / 2f;
        if (relY >= triWidth)
        {
            float newPosY = yStart - triWidth - Tile.collisionBuffer + skaterHeight / 2f;
            skaterTransform.position = new Vector3(skaterTransform.position.x, newPosY, skaterTransform.position.z);
            return true;
        }
        return false;
    }
}

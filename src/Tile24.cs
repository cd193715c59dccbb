/*
 * Non-grind slope falling to the right, 1 down per 2 across from the top-left corner.
 * CheckCollision triggers once the skater's bottom reaches the line and sets it collisionBuffer
 * below the line; CheckSlam reports a slam at slamBuffer below the line and moves nothing.
 */
using UnityEngine;

public class Tile24 : Tile
{

    public Tile24()
    {
    }

    public override int GetTileID()
    {
        return 24;
    }

    public override float GetTargetRotation()
    {
        return 26f;
    }

    public override bool IsGrind(Transform skaterTransform)
    {
        return false;
    }

    public override float GetSlope()
    {
        return 22.5f;
    }

    public override bool CheckCollision(Transform skaterTransform)
    {
        float xStart = tilePos.x - tileWidth / 2f;
        float yStart = tilePos.y + tileHeight / 2f;
        float skaterX = skaterTransform.position.x;
        float skaterY = skaterTransform.position.y - skaterHeight / 2f;
        float relX = skaterX - xStart;
        float relY = yStart - skaterY;
        float triWidth = relX / 2f;
        // Example with the top at 10, left edge 0 and x 4: the line is at 8, so a bottom at 8 or
        // lower collides and is set to 7.3.
        if (relY >= triWidth)
        {
            float newPosY = yStart - triWidth - Tile.collisionBuffer + skaterHeight / 2f;
            skaterTransform.position = new Vector3(skaterTransform.position.x, newPosY, skaterTransform.position.z);
            return true;
        }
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
        float triWidth = relX / 2f;
        // With the same numbers a slam needs the bottom at or under 8 - 2.7 = 5.3.
        if (relY >= triWidth + Tile.slamBuffer)
        {
            return true;
        }
        return false;
    }
}

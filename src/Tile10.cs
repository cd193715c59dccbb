/*
 * Grindable slope whose surface starts at the tile's top-left corner and drops 1 unit for every 2
 * units of x, lowered by grindDepth. CheckCollision snaps the skater's bottom onto that line;
 * CheckSlam uses the same line but reports a slam only when the skater is slamBuffer further below
 * it.
 */
using UnityEngine;

public class Tile10 : Tile
{

    public Tile10()
    {
    }

    public override int GetTileID()
    {
        return 10;
    }

    public override float GetTargetRotation()
    {
        return 26f;
    }

    public override bool IsGrind(Transform skaterTransform)
    {
        return true;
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
        // Example with the tile top at 10 and left edge at 0: at x 4 the line is 10 - 2 - 0.45 =
        // 7.55, so a bottom at 7.55 or lower collides and is set to 7.55.
        if (relY >= triWidth + Tile.grindDepth)
        {
            float newPosY = yStart - triWidth - Tile.grindDepth + skaterHeight / 2f;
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
        // With the same numbers a slam needs the bottom at or under 7.55 - 2.7 = 4.85; nothing is
        // moved here.
        if (relY >= triWidth + Tile.grindDepth + Tile.slamBuffer)
        {
            return true;
        }
        return false;
    }
}

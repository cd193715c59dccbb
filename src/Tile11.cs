/*
 * Grindable slope like Tile10, dropping 1 unit per 2 of x, but its collision line sits a further
 * half tile height lower than the line through the top edge. ApplyRotation tests the higher line,
 * so it can report true for positions that CheckCollision still leaves free.
 */
using UnityEngine;

public class Tile11 : Tile
{

    public Tile11()
    {
    }

    public override int GetTileID()
    {
        return 11;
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

    public override bool ApplyRotation(Transform skaterTransform)
    {
        float xStart = tilePos.x - tileWidth / 2f;
        float yStart = tilePos.y + tileHeight / 2f;
        float skaterX = skaterTransform.position.x;
        float skaterY = skaterTransform.position.y - skaterHeight / 2f;
        float relX = skaterX - xStart;
        float relY = yStart - skaterY;
        float triWidth = relX / 2f;
        if (relY >= triWidth + Tile.grindDepth)
        {
            return true;
        }
        return false;
    }

    public override bool CheckCollision(Transform skaterTransform)
    {
        float xStart = tilePos.x - tileWidth / 2f;
        float yStart = tilePos.y + tileHeight / 2f;
        float skaterX = skaterTransform.position.x;
        float skaterY = skaterTransform.position.y - skaterHeight / 2f;
        float relX = skaterX - xStart;
        float relY = yStart - skaterY;
        // Example with height 4, top at 10, left edge 0 and x 4: 4 / 2 + 2 = 4, so the surface is
        // 10 - 4 - 0.45 = 5.55.
        float triWidth = relX / 2f + tileHeight / 2f;
        if (relY >= triWidth + Tile.grindDepth)
        {
            float newPosY = yStart - triWidth - Tile.grindDepth + skaterHeight / 2f;
            skaterTransform.position = new Vector3(skaterTransform.position.x, newPosY, skaterTransform.position.z);
            return true;
        }
        return false;
    }
}

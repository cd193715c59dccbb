using UnityEngine;

/// <summary>
/// Mirror of Tile25: top face on the right half, centre line on the left.
/// </summary>
public class Tile26 : Tile
{

    public Tile26()
    {
    }

    public override int GetTileID()
    {
        return 26;
    }

    public override bool CheckCollision(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float skaterY = skaterTransform.position.y;
        float skaterX = skaterTransform.position.x;

        //check skater collides with this tile's collide face - ledge grind
        if ((skaterY - skaterHeight / 2f <= tileY + tileHeight / 2f - Tile.collisionBuffer)
           && (skaterX >= tileX))
        {
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY + tileHeight / 2f - Tile.collisionBuffer + skaterHeight / 2f, skaterTransform.position.z);
            return true;
        }

        //check skater collides with this tile's colide face - on top
        if ((skaterY - skaterHeight / 2f <= tileY - Tile.collisionBuffer)
           && (skaterX <= tileX))
        {
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY + skaterHeight / 2f - Tile.collisionBuffer, skaterTransform.position.z);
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
        if ((skaterY - skaterHeight / 2f <= tileY + tileHeight / 2f - Tile.collisionBuffer - Tile.slamBuffer)
           && (skaterX >= tileX))
        {
            return true;
        }
        return false;
    }
}

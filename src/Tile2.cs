/*
 * Full-width flat surface at the tile's centre height less collisionBuffer; any skater whose
 * bottom reaches it is snapped back up so the bottom rests there.
 */
using UnityEngine;

public class Tile2 : Tile
{

    public Tile2()
    {
    }

    public override int GetTileID()
    {
        return 2;
    }

    /// <summary>
    /// A separate parameterless overload; callers of IsGrind(Transform) still get the base result
    /// of false.
    /// </summary>
    public virtual bool IsGrind()
    {
        return false;
    }

    public override bool CheckCollision(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float skaterY = skaterTransform.position.y;

        //check skater collides with this tile
        if (skaterY - skaterHeight / 2f <= tileY - Tile.collisionBuffer)
        {
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY + skaterHeight / 2f - Tile.collisionBuffer, skaterTransform.position.z);
            return true;
        }
        return false;
    }
}

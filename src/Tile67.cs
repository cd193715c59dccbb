/*
 * Tile 67 keeps the base collision and slams once the feet are at or below the tile's centre minus
 * slamBuffer.
 */
using UnityEngine;

public class Tile67:Tile
{
    public Tile67 ()
    {
    }
    
    public override int GetTileID (){
        return(67);
    }
    
    public override bool CheckSlam(Transform skaterTransform)
    {
        float sY = skaterTransform.position.y;
        tileX = tilePos.x;
        tileY = tilePos.y;
        if(sY - skaterHeight/2 <= tileY - Tile.slamBuffer)
        {
            return true;
        }
        return false;
    }
}

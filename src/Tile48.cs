/*
 * Tile 48 keeps Tile2's collision and adds a slam whenever the feet reach tileY minus
 * collisionBuffer, at any x.
 */
using UnityEngine;

public class Tile48:Tile2
{
    public Tile48 ()
    {
    }
    
    public override int GetTileID (){
        return(48);
    }
    
    public override bool CheckSlam(Transform skaterTransform)
    {
        
        tileX = tilePos.x;
        tileY = tilePos.y;
        float sY = skaterTransform.position.y;
        if(sY - skaterHeight/2 <= tileY- Tile.collisionBuffer)
        {
            return true;
        }
        return false;
	}
}

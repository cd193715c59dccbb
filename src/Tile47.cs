/*
 * Tile 47 extends Tile2 with a centre-height surface on its left half only, and slams on its right
 * half at the same height.
 */
using UnityEngine;

public class Tile47:Tile2
{
    public Tile47 ()
    {
    }
    
    public override int GetTileID (){
        return(47);
    }
    
    public override bool CheckCollision(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float sY = skaterTransform.position.y;
        float skaterPos = skaterTransform.position.x;
        // On the left half, feet at or below tileY minus collisionBuffer are snapped up onto that
        // level.
        if(sY - skaterHeight/2 <= tileY- Tile.collisionBuffer && skaterPos <= tileX)
        {
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY + skaterHeight/2 - Tile.collisionBuffer, skaterTransform.position.z); 
            return true;
        }
        return false;
    }
    
    public override bool CheckSlam(Transform skaterTransform)
    {
        
        tileX = tilePos.x;
        tileY = tilePos.y;
        float sY = skaterTransform.position.y;
        float skaterPos = skaterTransform.position.x;
        // This is the same height test as the collision but for x at or right of centre, so at
        // exactly tileX a skater both collides and slams.
        if(sY - skaterHeight/2 <= tileY- Tile.collisionBuffer && skaterPos >= tileX)
        {
            return true;
        }
        return false;
	}
}

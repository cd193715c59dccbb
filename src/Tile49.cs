/*
 * Tile 49 extends Tile2 with a centre-height surface on its right half only, and slams on its left
 * half at the same height.
 */
using UnityEngine;

public class Tile49:Tile2
{
    public Tile49 ()
    {
    }
    
    public override int GetTileID (){
        return(49);
    }
    
    public override bool CheckCollision(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float sY = skaterTransform.position.y;
        float skaterPos = skaterTransform.position.x;
        // On the right half, feet at or below tileY minus collisionBuffer are snapped up onto that
        // level.
        if(sY - skaterHeight/2 <= tileY- Tile.collisionBuffer && skaterPos >= tileX)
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
        // This is the same height test as the collision but for x at or left of centre, so at
        // exactly tileX a skater both collides and slams.
        if(sY - skaterHeight/2 <= tileY- Tile.collisionBuffer && skaterPos <= tileX)
        {
            return true;
        }
        return false;
	}
}

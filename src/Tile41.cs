/*
 * Tile 41 collides only on its left half, at centre height less collisionBuffer, and treats any
 * skater right of centre as a slam whatever its height.
 */
using UnityEngine;

public class Tile41:Tile
{
    public Tile41 ()
    {
    }
    
    public override int GetTileID (){
        return(41);
    }
    
    public override bool CheckCollision(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float sY = skaterTransform.position.y;
        float skaterPos = skaterTransform.position.x;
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
        float skaterPos = skaterTransform.position.x;
        // The comparison is strict, so at x equal to tileX there is no slam, while CheckCollision
        // can still hit.
        if(skaterPos > tileX)
        {
            return true;
        }
        return false;
    }
}

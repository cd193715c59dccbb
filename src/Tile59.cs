/*
 * Tile 59 collides only at or left of its left edge, at centre height less collisionBuffer.
 */
using UnityEngine;

public class Tile59:Tile
{
    public Tile59 ()
    {
    }
    
    public override int GetTileID (){
        return(59);
    }
    
    public override bool CheckCollision(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float sY = skaterTransform.position.y;
        float skaterPos = skaterTransform.position.x;
        // With tileWidth 4, x must be at most tileX - 2; anywhere over the tile itself, the skater
        // passes through.
        if(sY - skaterHeight/2 <= tileY- Tile.collisionBuffer && skaterPos <= tileX - tileWidth/2)
        {
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY + skaterHeight/2 - Tile.collisionBuffer, skaterTransform.position.z); 
            return true;
        }
        return false;
    }
}

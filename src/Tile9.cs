/*
 * Tile 9 mirrors Tile7. The left half is a grind surface at the top edge less grindDepth, and the
 * right half is a plain surface at tileY less collisionBuffer.
 */
using UnityEngine;

public class Tile9:Tile
{
    public Tile9 ()
    {
    }
    
    public override int GetTileID (){
        return(9);
    }
    
    public override bool IsGrind(Transform skaterTransform)
    {
        // The test is strictly left of centre, so at exactly tileX the tile is not a grind.
        if (skaterTransform.position.x < tilePos.x)
        {
            return true;
        }
        return false;
    }

    public override bool CheckCollision(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float sY = skaterTransform.position.y;
        float skaterPos = skaterTransform.position.x;
        // At x equal to tileX the top-surface branch is tried first, and the centre-height branch
        // only catches feet below it.
        if(sY - skaterHeight/2 <= tileY + tileHeight/2 - Tile.grindDepth && skaterPos <= tileX)
        {
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY + tileHeight/2 - Tile.grindDepth + skaterHeight/2, skaterTransform.position.z); 
            return true;
        }
        else if(sY - skaterHeight/2 <= tileY - Tile.collisionBuffer && skaterPos >= tileX)
        {
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY + skaterHeight/2 - Tile.collisionBuffer, skaterTransform.position.z); 
            return true;
        }        
        return false;
    }
}

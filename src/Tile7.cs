/*
 * Tile 7 is split at its centre. The left half is a plain surface at tileY less collisionBuffer,
 * and the right half is a grind surface at the top edge less grindDepth; each method chooses by
 * the skater's side of tileX.
 */
using UnityEngine;

public class Tile7:Tile
{
    public Tile7 ()
    {
    }
    
    public override int GetTileID (){
        return(7);
    }
    
    public override bool IsGrind(Transform skaterTransform)
    {
        // The test is strictly right of centre, so at exactly tileX the tile is not a grind.
        if (skaterTransform.position.x > tilePos.x)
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
        // At x equal to tileX this lower branch is tried first; feet above it can still be caught
        // by the top-surface branch.
        if(sY - skaterHeight/2 <= tileY- Tile.collisionBuffer && skaterPos <= tileX)
        {
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY + skaterHeight/2 - Tile.collisionBuffer, skaterTransform.position.z); 
            return true;
        }
        else if(sY - skaterHeight/2 <= tileY + tileHeight/2 - Tile.grindDepth && skaterPos >= tileX)
        {
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY + tileHeight/2 - Tile.grindDepth + skaterHeight/2, skaterTransform.position.z); 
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
        // The right half slams slamBuffer below the grind surface; the left half slams below tileY
        // minus grindDepth and slamBuffer.
        if(sY - skaterHeight/2 <= tileY + tileHeight/2 - Tile.grindDepth - Tile.slamBuffer && skaterPos >= tileX)
        {
            return true;
        }
        else if(sY - skaterHeight/2 <= tileY - Tile.grindDepth - Tile.slamBuffer && skaterPos <= tileX)
        {
            return true;
        }  
        return false;
    }
}

/*
 * Tile 40 is a step: its left half collides at the top edge and its right half at the centre, each
 * lowered by collisionBuffer.
 */
using UnityEngine;

public class Tile40:Tile
{
    public Tile40 ()
    {
    }
    
    public override int GetTileID (){
        return(40);
    }
    
    public override bool CheckCollision(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float sY = skaterTransform.position.y;
        float skaterPos = skaterTransform.position.x;
        // At x equal to tileX both halves match; this branch is tested first, so the higher top
        // surface wins.
        if(sY - skaterHeight/2 <= tileY + tileHeight/2- Tile.collisionBuffer && skaterPos <= tileX)
        {
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY+ tileHeight/2 - Tile.collisionBuffer + skaterHeight/2, skaterTransform.position.z); 
            return true;
        }
        else if(sY - skaterHeight/2 <= tileY- Tile.collisionBuffer && skaterPos >= tileX)
        {
            // On the right half the feet snap to the centre surface, with the centre half a skater
            // height above.
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY + skaterHeight/2 - Tile.collisionBuffer, skaterTransform.position.z); 
            return true;
        }
        return false;
    }
}

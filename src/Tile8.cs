/*
 * Tile 8 is a grind at every position, with a flat surface at its top edge lowered by grindDepth.
 */
using UnityEngine;

public class Tile8:Tile
{
    public Tile8 ()
    {
    }
    
    public override int GetTileID (){
        return(8);
    }
    
    public override bool IsGrind(Transform skaterTransform)
    {
        return(true);
    }

    public override bool CheckCollision(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float sY = skaterTransform.position.y;
        // Feet at or below that level snap onto it, and the centre goes half a skater height
        // higher.
        if(sY- skaterHeight/2 <= tileY+ tileHeight/2- Tile.grindDepth)
        {
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY+ tileHeight/2 - Tile.grindDepth + skaterHeight/2, skaterTransform.position.z); 
            return true;
        }
        return false;
    }
}

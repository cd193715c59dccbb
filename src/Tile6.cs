/*
 * Tile 6 is always a grind and has target rotation 26; its flat surface sits at the top edge,
 * lowered by grindDepth rather than collisionBuffer.
 */
using UnityEngine;

public class Tile6:Tile
{
    public Tile6 ()
    {
    }
    
    public override int GetTileID (){
        return(6);
    }
    
    public override float GetTargetRotation()
    {
        return 26;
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
        // Feet at or below that level snap onto it, with the centre half a skater height higher.
        if(sY- skaterHeight/2 <= tileY+ tileHeight/2- Tile.grindDepth)
        {
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY+ tileHeight/2 - Tile.grindDepth + skaterHeight/2, skaterTransform.position.z); 
            return true;
        }
        return false;
    }
}

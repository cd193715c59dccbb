/*
 * Tile 35 has target rotation 26 and slope 22.5, but it collides against a flat surface at its top
 * edge, lowered by collisionBuffer.
 */
using UnityEngine;

public class Tile35:Tile
{
    public Tile35 ()
    {
    }
    
    public override int GetTileID (){
        return(35);
    }
    
    public override float GetTargetRotation()
    {
        return 26;
    }
    
    public override bool IsGrind(Transform skaterTransform)
    {
        return false;
    }
    
    public override float GetSlope()
    {
        return 22.5f;
    }
    
    public override bool CheckCollision(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float sY = skaterTransform.position.y;
        // Feet at or below that surface are snapped onto it, with the centre set half the skater's
        // height above.
        if(sY- skaterHeight/2 <= tileY+ tileHeight/2- Tile.collisionBuffer)
        {
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY+ tileHeight/2 - Tile.collisionBuffer + skaterHeight/2, skaterTransform.position.z); 
            return true;
        }
        return false;
    }
}

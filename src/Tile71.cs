/*
 * Tile 71 is a ledge, grind and vehicle everywhere. Its collision surface and slam threshold both
 * sit a small fraction of tileHeight above its centre, lowered by grindDepth.
 */
using UnityEngine;

public class Tile71:Tile
{
    public Tile71 ()
    {
    }
	
	public override int GetTileID (){
        return(71);
    }
	
	public override bool IsLedge(Transform skaterTransform)
    {
        return(true);
    }
	
	public override bool IsGrind(Transform skaterTransform)
    {
        return(true);
    }
	
	public override bool IsVehicle(Transform skaterTransform)
    {
        return(true);
    }
    
	public override bool CheckCollision(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float sY = skaterTransform.position.y;
        // The surface is tileY plus tileHeight/25 minus grindDepth; with tileHeight 5 that is
        // tileY + 0.2 - grindDepth.
        if(sY- skaterHeight/2 <= tileY+ (tileHeight/25) - Tile.grindDepth)
        {
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY + (tileHeight/25) - Tile.grindDepth + skaterHeight/2, skaterTransform.position.z); 
            return true;
        }
        return false;
    }
    
    public override bool CheckSlam(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float sY = skaterTransform.position.y;
        // The slam test uses tileHeight/15 instead and subtracts slamBuffer too; tileHeight 5
        // gives tileY + 0.33 - grindDepth - slamBuffer.
        if(sY - skaterHeight/2 <= tileY + (tileHeight/15) - Tile.grindDepth - Tile.slamBuffer)
        {
            return true;
        }
        return false;
    }
    
    
}

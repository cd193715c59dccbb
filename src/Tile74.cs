/*
 * Tile 74 is a ledge, grind and vehicle everywhere, with a surface a quarter of tileHeight below
 * its centre, lowered further by grindDepth.
 */
using UnityEngine;

public class Tile74:Tile
{
    public Tile74 ()
    {
    }
	
	public override int GetTileID (){
        return(74);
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
        // With tileHeight 8 the feet snap to tileY - 2 - grindDepth, and the centre goes half a
        // skater height above that.
        if(sY- skaterHeight/2 <= tileY - Tile.grindDepth - tileHeight/4)
        {
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY - Tile.grindDepth - tileHeight/4 + skaterHeight/2, skaterTransform.position.z); 
            return true;
        }
        return false;
    }
}

/*
 * Tile 72 is a ledge, grind and vehicle everywhere. It has the same collision surface as Tile71
 * but no slam override of its own.
 */
using UnityEngine;

public class Tile72:Tile
{
    public Tile72 ()
    {
    }
	
	public override int GetTileID (){
        return(72);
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
        // The surface is tileY + tileHeight/25 - grindDepth; for example, tileHeight 10 puts it
        // 0.4 above tileY before grindDepth is taken off.
        if(sY- skaterHeight/2 <= tileY+ (tileHeight/25) - Tile.grindDepth)
        {
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY + (tileHeight/25) - Tile.grindDepth + skaterHeight/2, skaterTransform.position.z); 
            return true;
        }
        return false;
    }
}

/*
 * Tile 70 extends Tile2 and is a ledge, grind and vehicle at every position, with a surface
 * exactly at its top edge.
 */
using UnityEngine;

public class Tile70:Tile2
{
    public Tile70 ()
    {
    }
	
	public override int GetTileID (){
        return(70);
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
        // No buffer is subtracted, so feet touching the top edge snap onto it, with the centre
        // half a skater height above.
        if(sY- skaterHeight/2 <= tileY + tileHeight/2)
        {
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY+ tileHeight/2 + skaterHeight/2, skaterTransform.position.z); 
            return true;
        }
        return false;
    }
}

/*
 * Tile 54 extends Tile11 and is a ledge everywhere. ApplyRotation is true once the feet sink
 * grindDepth below a half-slope line from the top-left corner.
 */
using UnityEngine;

public class Tile54:Tile11
{
    public Tile54 ()
    {
    }
    
    public override int GetTileID (){
        return(54);
    }
    
    public override bool IsLedge(Transform skaterTransform)
    {
        return(true);
    }
	
	public override bool ApplyRotation(Transform skaterTransform)
	{
		float x0 = 			   tilePos.x - tileWidth / 2;
		float y0 = tilePos.y + tileHeight / 2;
		
		float x = skaterTransform.position.x;		
		float y = skaterTransform.position.y - skaterHeight / 2;		
		float dx = x - x0;
		float dy = y0 - y;
		
		float target = (dx)/2;
		
		if( dy >=  target + Tile.grindDepth)
		{
			return true;
		} 
		return false;	
	}
}

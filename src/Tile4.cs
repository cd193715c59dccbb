/*
 * Tile 4 keeps the base collision and only tests slams, against a line sinking from its top-left
 * corner by half the horizontal distance.
 */
using UnityEngine;

public class Tile4:Tile
{
    public Tile4 ()
    {
    }
    
    public override int GetTileID (){
        return(4);
    }
    
    public override bool CheckSlam(Transform skaterTransform)
    {
        
        float x0 = 			   tilePos.x - tileWidth / 2;
		float y0 = tilePos.y + tileHeight / 2;
		
		float x = skaterTransform.position.x;		
		float y = skaterTransform.position.y - skaterHeight / 2;		
		float dx = x - x0;
		float dy = y0 - y;
		
		float target = (dx)/2;
		
		// The feet must lie slamBuffer deeper than that line; at dx 2 that means at least 1 +
		// slamBuffer below the top.
		if( dy >=  target + Tile.slamBuffer)
		{
			return true;
		} 
		return false;
    }
}

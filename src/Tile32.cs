/*
 * Tile 32 has target rotation -26 and slope -22.5, and is never a grind; its collision surface
 * rises from left to right across the tile.
 */
using UnityEngine;

public class Tile32:Tile
{
    public Tile32 ()
    {
    }
    
    public override int GetTileID (){
        return(32);
    }
    
    public override float GetTargetRotation()
    {
        return -26;
    }
    
    public override bool IsGrind(Transform skaterTransform)
    {
        return false;
    }
    
    public override float GetSlope()
    {
        return -22.5f;
    }
    
    public override bool CheckCollision(Transform skaterTransform)
    {
		float x0 = tilePos.x - tileWidth / 2;
		float y0 = tilePos.y + tileHeight / 2;
		
		float x = skaterTransform.position.x;		
		float y = skaterTransform.position.y - skaterHeight / 2;		
		float dx = x - x0;
		float dy = y0 - y;
		
		// This is how far the surface lies below the top edge at dx. With tileWidth 4 and
		// tileHeight 4, dx 0 gives 4 and dx 4 gives 2.
		float target = (tileWidth - dx)/2 + tileHeight/2;
		
		if( dy >=  target)
		{
			// Puts the feet collisionBuffer below the surface; adding skaterHeight/2 turns that
			// into the centre position.
			float newHeight = y0 - target - Tile.collisionBuffer + skaterHeight / 2;		
			skaterTransform.position = new Vector3( skaterTransform.position.x, newHeight, skaterTransform.position.z );
			return true;
		} 
        return( false );
    }
}

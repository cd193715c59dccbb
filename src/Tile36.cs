/*
 * Tile 36 has a flat collision surface at the tile's vertical centre, lowered by collisionBuffer,
 * and a slam zone over the middle half of its width.
 */
using UnityEngine;

public class Tile36:Tile
{
    public Tile36 ()
    {
    }
    
    public override int GetTileID (){
        return(36);
    }
    
    public override bool CheckCollision(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float sY = skaterTransform.position.y;
        // Feet at or below the surface snap onto it, with the centre half a skater height above.
        if(sY- skaterHeight/2 <= tileY- Tile.collisionBuffer)
        {
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY + skaterHeight/2 - Tile.collisionBuffer, skaterTransform.position.z); 
            return true;
        }
        return false;
    }
	
	public override bool CheckSlam(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float sX = skaterTransform.position.x;
		float sY = skaterTransform.position.y;
		// A slam needs x strictly within tileWidth/4 of the centre (width 4 gives tileX-1 to
		// tileX+1) and feet lower than the top edge minus three collisionBuffers.
		if(sX > (tileX - (tileWidth/4)) && sX < (tileX + (tileWidth/4)) && ((sY - skaterHeight/2) < (tileY + tileHeight/2 - Tile.collisionBuffer*3)))
			return true;
        return false;
    }
}

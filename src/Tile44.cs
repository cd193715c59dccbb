/*
 * Tile 44 has a flat surface at its centre less collisionBuffer and a boost zone over the middle
 * half of its width; its own parameterless IsGrind returns false.
 */
using UnityEngine;

public class Tile44:Tile
{
    public Tile44 ()
    {
    }
	
	public override int GetTileID (){
        return(44);
    }
    
    public virtual bool IsGrind ()
    {
		
        return(false);
    }
    
    public override bool CheckCollision(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float sY = skaterTransform.position.y;
        if(sY- skaterHeight/2 <= tileY- Tile.collisionBuffer)
        {
            // Feet at or below tileY minus collisionBuffer are lifted onto that level.
            skaterTransform.position = new Vector3(skaterTransform.position.x, tileY + skaterHeight/2 - Tile.collisionBuffer, skaterTransform.position.z); 
            return true;
        }
        return false;
    }
    
    public override bool CheckBoost (Transform skaterTransform)
    {
		tileX = tilePos.x;
        tileY = tilePos.y;
        float sX = skaterTransform.position.x;
        float sY = skaterTransform.position.y;
        // A boost needs x strictly within tileWidth/4 of the centre (width 8 gives tileX-2 to
        // tileX+2) and feet lower than the top edge minus three collisionBuffers.
        if(sX > (tileX - (tileWidth/4)) && sX < (tileX + (tileWidth/4)) && ((sY - skaterHeight/2) < (tileY + tileHeight/2 - Tile.collisionBuffer*3)))
            return true;
        return false;
    }
}

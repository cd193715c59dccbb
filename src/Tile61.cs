/*
 * Tile 61 extends Tile11 with a slam zone over the middle third of its width, for feet lower than
 * tileY minus three collisionBuffers.
 */
using UnityEngine;

public class Tile61:Tile11
{
    public Tile61 ()
    {
    }
    
    public override bool CheckSlam(Transform skaterTransform)
    {
        tileX = tilePos.x;
        tileY = tilePos.y;
        float sX = skaterTransform.position.x;
		float sY = skaterTransform.position.y;
		if(sX > (tileX - (tileWidth/6)) && sX < (tileX + (tileWidth/6)) && ((sY - skaterHeight/2) < (tileY - Tile.collisionBuffer*3)))
			return true;
        return false;
    }
}

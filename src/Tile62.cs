using UnityEngine;

/// <summary>
/// Tile 62 extends Tile54 and reports ID 62; it slams when x is within tileWidth/6 of the centre
/// and the feet are below tileY minus three collisionBuffers.
/// </summary>
public class Tile62:Tile54
{
    public Tile62 ()
    {
    }
    
    public override int GetTileID (){
        return(62);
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

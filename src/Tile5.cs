/*
 * Tile 5 is a base tile that reports ID 5 and target rotation 26.
 */
using UnityEngine;

public class Tile5:Tile
{
    public Tile5 ()
    {
    }
    
    public override int GetTileID (){
        return(5);
    }
    
    public override float GetTargetRotation()
    {
        return 26;
    }
}

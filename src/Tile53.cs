/*
 * Tile 53 behaves as Tile10 but reports ID 53 and is always a ledge.
 */
using UnityEngine;

public class Tile53:Tile10
{
    public Tile53 ()
    {
    }
    
    public override int GetTileID (){
        return(53);
    }
    
    public override bool IsLedge(Transform skaterTransform)
    {
        return(true);
    }
}

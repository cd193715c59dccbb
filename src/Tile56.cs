/*
 * Tile 56 behaves as Tile1 but reports ID 56 and is always a ledge.
 */
using UnityEngine;

public class Tile56:Tile1
{
    public Tile56 ()
    {
    }
    
    public override int GetTileID (){
        return(56);
    }
    
    public override bool IsLedge(Transform skaterTransform)
    {
        return(true);
    }
}

/*
 * Tile 52 behaves as Tile10 but reports ID 52 and is always a ledge.
 */
using UnityEngine;

public class Tile52:Tile10
{
    public Tile52 ()
    {
    }
    
    public override int GetTileID (){
        return(52);
    }
    
    public override bool IsLedge(Transform skaterTransform)
    {
        return(true);
    }
}

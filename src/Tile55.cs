/*
 * Tile 55 behaves as Tile6 but reports ID 55 and is always a ledge.
 */
using UnityEngine;

public class Tile55:Tile6
{
    public Tile55 ()
    {
    }
    
    public override int GetTileID (){
        return(55);
    }
    
    public override bool IsLedge(Transform skaterTransform)
    {
        return(true);
    }
}

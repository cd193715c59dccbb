/*
 * Tile 57 behaves as Tile6 but reports ID 57 and is always a ledge.
 */
using UnityEngine;

public class Tile57:Tile6
{
    public Tile57 ()
    {
    }
    
    public override int GetTileID (){
        return(57);
    }
    
    public override bool IsLedge(Transform skaterTransform)
    {
        return(true);
    }
}

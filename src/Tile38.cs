/*
 * Same as Tile8 except that it reports ID 38 and is a ledge everywhere.
 */
using UnityEngine;

public class Tile38:Tile8
{
    public Tile38 ()
    {
    }
    
    public override int GetTileID (){
        return(38);
    }
    
    public override bool IsLedge(Transform skaterTransform)
    {
        return(true);
    }
}

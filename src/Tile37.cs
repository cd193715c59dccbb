/*
 * Same as Tile7 except that it reports ID 37 and is a ledge everywhere.
 */
using UnityEngine;

public class Tile37:Tile7
{
    public Tile37 ()
    {
    }
    
    public override int GetTileID (){
        return(37);
    }
    
    public override bool IsLedge(Transform skaterTransform)
    {
        return(true);
    }
}

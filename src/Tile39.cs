/*
 * Same as Tile9 except that it reports ID 39 and is a ledge everywhere.
 */
using UnityEngine;

public class Tile39:Tile9
{
    public Tile39 ()
    {
    }
    
    public override int GetTileID (){
        return(39);
    }
    
    public override bool IsLedge(Transform skaterTransform)
    {
        return(true);
    }
}

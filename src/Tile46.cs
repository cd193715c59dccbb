/*
 * Tile 46 reuses everything from Tile2 and only reports ID 46.
 */
using UnityEngine;

public class Tile46:Tile2
{
    public Tile46 ()
    {
    }
    
    public override int GetTileID (){
        return(46);
    }
}

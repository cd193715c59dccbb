/*
 * Tile 51 keeps all of Tile24's behaviour and only reports ID 51.
 */
using UnityEngine;

public class Tile51:Tile24
{
    public Tile51 ()
    {
    }
    
    public override int GetTileID (){
        return(51);
    }
}

/*
 * Tile 50 keeps all of Tile23's behaviour and only reports ID 50.
 */
using UnityEngine;

public class Tile50:Tile23
{
    public Tile50 ()
    {
    }
    
    public override int GetTileID (){
        return(50);
    }
}

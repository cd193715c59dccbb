/*
 * Tile 34 has rotation -26 and slope -22.5, is never a grind, and reports a collision for every
 * skater position without moving the skater.
 */
using UnityEngine;

public class Tile34:Tile
{
    public Tile34 ()
    {
    }
    
    public override int GetTileID (){
        return(34);
    }
    
    public override float GetTargetRotation()
    {
        return -26;
    }
    
    public override bool IsGrind(Transform skaterTransform)
    {
        return false;
    }
    
    public override float GetSlope()
    {
        return -22.5f;
    }
    
    public override bool CheckCollision(Transform skaterTransform)
    {
        return( true );
    }
}

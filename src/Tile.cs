/*
 * Base class for the level's tile types. Each tile copies the shared tile and skater sizes from
 * GlobalSettings when built; a caller sets tilePos and then asks it, through the virtual checks,
 * whether the skater touches it, slams into it or grinds on it. Most checks here return a neutral
 * answer (no collision, no slam, no grind, ID -1), so subclasses override only the ones their
 * shape needs.
 */
using UnityEngine;

public class Tile
{
    protected float tileX;
    protected float tileY;
    protected float tileWidth;
    protected float tileHeight;
    protected float skaterWidth;
    protected float skaterHeight;
    /// <summary>
    /// A tile's surface sits collisionBuffer below its nominal height; slamBuffer is the further
    /// depth below a surface at which slam checks report a slam. These are public statics, so any
    /// code can change them for every tile at once.
    /// </summary>
    static public float collisionBuffer = 0.7f;
    static public float grindDepth = 0.45f;
    static public float normalGrindDepth = 0.45f;
    static public float ledgeGrindDepth = 0.9f;
    static public float smithGrindDepth = 2f;
    static public float ledgeSmithGrindDepth = 2.3f;
    static public float boardSlideGrindDepth = 1.7f;
    static public float ledgeBoardSlideGrindDepth = 1.9f;
    static public float noseSlideGrindDepth = 1.2f;
    static public float ledgeNoseSlideGrindDepth = 1.4f;
    static public float slamBuffer = 2.7f;
    /// <summary>
    /// Result codes for TestCollision; the base version returns COLLISION_NONE.
    /// </summary>
    static public int COLLISION_NONE = 0;
    static public int COLLISION_ROLL = 1;
    static public int COLLISION_GRIND = 2;
    static public int COLLISION_SLAM = 3;

    public Tile()
    {
        tileWidth = GlobalSettings.tileWidth;
        tileHeight = GlobalSettings.tileHeight;
        skaterWidth = GlobalSettings.skaterWidth;
        skaterHeight = GlobalSettings.skaterHeight;
        tileX = 0;
        tileY = 0;
    }

    public void SlerpToPos(Transform target, Vector3 newPos)
    {
        // The fraction Time.deltaTime * 150 reaches 1 whenever a frame takes at least 1/150 s, and
        // Vector3.Slerp clamps it there, so at ordinary frame rates the target lands on newPos in
        // one call.
        target.position = Vector3.Slerp(target.position, newPos, Time.deltaTime * 150);
    }

    public virtual bool IsGrind(Transform skaterTransform)
    {
        return false;
    }

    /// <summary>
    /// Defaults to true, unlike the other checks, so tiles without an override allow rotation.
    /// </summary>
    public virtual bool ApplyRotation(Transform skaterTransform)
    {
        return true;
    }

    public virtual bool IsLedge(Transform skaterTransform)
    {
        return false;
    }

    public virtual bool IsJumpTile()
    {
        return false;
    }

    public virtual bool CheckSlam(Transform skaterTransform)
    {
        return false;
    }

    public virtual bool CheckBoost(Transform skaterTransform)
    {
        return false;
    }

    public virtual bool IsRolling()
    {
        return false;
    }

    public virtual int GetTileID()
    {
        return -1;
    }

    public virtual float GetSlope()
    {
        return 0;
    }

    public virtual bool IsVehicle(Transform skaterTransform)
    {
        return false;
    }

    /// <summary>
    /// -1 until SetTileIndex is called.
    /// </summary>
    protected int mTileIndex = -1;

    public int GetTileIndex() { return mTileIndex; }

    public void SetTileIndex(int tIndex) { mTileIndex = tIndex; }

    public Vector3 tilePos;

    public virtual int TestCollision(Transform skaterTransform)
    {
        return Tile.COLLISION_NONE;
    }

    public virtual bool CheckCollision(Transform skaterTransform)
    {
        return false;
    }

    public virtual float GetTargetRotation() { return 0;}
}

using UnityEngine;

/// <summary>
/// Level editor tile: remembers the tile type it shows, in the level grid and in the palette.
/// </summary>
public class EditorTile : MonoBehaviour
{
	private int tileID = -1;
	
	public void SetTileID(int newTileID)
	{
		tileID = newTileID;
	}
	
	public int GetTileID()
	{
		return tileID;
	}
}

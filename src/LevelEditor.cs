/*
 * Runs an in-game tile map editor. Start loads a grid of tile numbers, either from a text level or
 * generated, and builds a tile object for every visible cell. It also builds a numbered palette
 * grid far from the map. Each frame, Update checks the on-screen buttons first, then the keyboard,
 * then runs the current tool: drawing raycasts into the map and repaints cells, look mode pans the
 * camera, and palette mode picks the tile type to paint. blankLevel holds the map's numbers and
 * levelTiles holds the matching objects; SetTileAtPos keeps the two in step and reuses removed
 * tiles from a pool. DumpMap writes the map back out as comma-separated rows that GetLevel can
 * read.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Text;

public class LevelEditor : MonoBehaviour 
{
	
	public Transform 	tileGeneric;
	public Transform 	tileGenericSelect;
	public Camera		mainCamera;
	public Camera		tileSelectCamera;
	public GUITexture 	guiButton1;
	public GUITexture 	guiButton2;
	public GUITexture 	guiButton3;
	public GUITexture 	guiButton4;
	public GUITexture 	guiButton5;
	public GUITexture 	guiButton6;
	public GUITexture 	guiButton7;
	public GUITexture 	guiButton8;
	public GUITexture 	guiButtonBackground;
	public GUITexture 	guiZoomIn;
	public GUITexture 	guiZoomOut;
	
	/// <summary>
	/// True only when running in the editor; it makes CheckHit and look mode read the mouse instead
	/// of touches.
	/// </summary>
	private bool 		keysEnabled = false;
	/// <summary>
	/// Seconds allowed between two Fire1 presses in look mode for them to count as a double tap,
	/// which switches back to drawing.
	/// </summary>
	private float		doubleTapDelay = 0.3f;
	private float		timeSinceLastLookTap = 0.0f;
	private float		lookArrowFlashTimer = 0.0f;
	private float		lookArrowFlashDelay = 1.0f;
	/// <summary>
	/// -1 means no touch drag is in progress; otherwise it is the finger whose start position and
	/// camera position are stored below.
	/// </summary>
	private int 		lastFingerId = -1;
	/// <summary>
	/// Drag anchors: each frame the camera is reset to currentTouchCamPos and moved by the total
	/// finger offset from currentTouchStartPos, so small per-frame errors don't add up.
	/// </summary>
	private Vector2 	currentTouchStartPos;
	private Vector3 	currentTouchCamPos;
	private bool 		guiEnabled = true;
	private string 		debugText = string.Empty;
	
	private float 		dragSpeedKeys = 100f;

	/// <summary>
	/// Tiles removed from the map are parked here and handed back out by SetTileAtPos when a tile
	/// with the same ID is needed again.
	/// </summary>
	private ArrayList 	tilePool = new ArrayList (1000);
	
	/// <summary>
	/// One of TOOL_DRAW, TOOL_LOOK or TOOL_SELECT_TILE; Update uses it to pick what a click does.
	/// </summary>
	public int 			currentToolMode 	= 0;
	private int 		TOOL_DRAW			= 0;
	private int 		TOOL_LOOK			= 1;
	private int 		TOOL_SELECT_TILE	= 2;

	/// <summary>
	/// Tile number painted by the draw tool; set from the palette or from keys 2 to 8.
	/// </summary>
	public int 			selectedTileType 	= 2;
	
	/// <summary>
	/// Fixed bounds used by every neighbour check and by DumpMap, rather than the actual size of
	/// blankLevel.
	/// </summary>
	private int 		maxTilesWide 		= 150;
	private int 		maxTilesHigh 		= 30;

	/// <summary>
	/// Map grid indexed [row, column], with row 0 at the top. Values: -1 is empty (no object), 0 is
	/// the generic tile, and higher numbers are frames on the tile sheet.
	/// </summary>
	private int[,] 		blankLevel;
	/// <summary>
	/// When true, LoadMap reads Levels/Level{savedMapNumber}; it also makes LoadMap drop generic
	/// tiles that have no neighbour above 0.
	/// </summary>
	private bool		useSavedMap			= true;
	private int 		savedMapNumber		= 2; //BASIC LEVEL
	
	
	private int[,]		tileSelectLevel;
	public float		tileWidth;
	public float		tileHeight;
	/// <summary>
	/// Parallel to blankLevel; null wherever no tile object exists.
	/// </summary>
	public Transform[,]	levelTiles;
	private Transform[,]tileSelectTiles;
	
	/// <summary>
	/// Palette cells whose running index reaches this count show tile 0. The palette has 11 x 7 =
	/// 77 cells, so cells 75 and 76 show tile 0.
	/// </summary>
	private int numberOfTiles = 75;

	/// <summary>
	/// Repeats act as weights for GetRandomFillTile: of 16 entries, 27, 28 and 29 appear twice
	/// each, 30 three times and 31 seven times, so 31 is chosen 7 times in 16.
	/// </summary>
	private int[] randFillTileWeights = new int[] {27,27,28,28,29,29,30,30,30,31,31,31,31,31,31,31};
	
	
	//INITIALISATION
	private void Start()
	{		
		
		// Mouse and keyboard input in the editor; touch input on the device.
		if(Application.isEditor)
		{
			keysEnabled = true;
		}
		else
		{
			keysEnabled = false;
		}
		
		// The level number is set before InitialiseLevel; the tileset name on the following lines
		// is built from GlobalSettings.currentLocationNumber after that call.
		GlobalSettings.currentLevelNumber = savedMapNumber;
		GlobalSettings.InitialiseLevel();
		
		//load the tileset from our current location number
		tileGeneric.renderer.material.mainTexture = (Texture) Resources.Load("location" + GlobalSettings.currentLocationNumber + "_tiles", typeof(Texture));
		// Both prototypes get the same tile sheet, so a palette cell and a map tile with the same
		// number show the same frame.
		tileGenericSelect.renderer.material.mainTexture = (Texture) Resources.Load("location" + GlobalSettings.currentLocationNumber + "_tiles", typeof(Texture));
		
		//Load the level
		LoadMap();	
		
		// The palette is built after the map; it sits far from the map, so the two grids don't
		// overlap.
		LoadTileSelect();
	}
	
	
	//UPDATE LOOP
	private void Update () 
	{
		// Set when a click lands on a button, so the same click doesn't also paint the tile under
		// that button.
		bool guiEvent = false;
		// Buttons are tested only on the frame the press starts. Zoom and the other buttons are
		// ignored while the palette is open.
		if(Input.GetButtonDown("Fire1"))
		{			
			//Check if any of the GUI was pressed
			if(CheckHit(guiZoomIn) && currentToolMode != TOOL_SELECT_TILE)
			{
				guiEvent = true;
				ZoomIn();
			}
			else if(CheckHit(guiZoomOut) && currentToolMode != TOOL_SELECT_TILE)
			{
				guiEvent = true;
				ZoomOut();
			}
			else if(CheckHit(guiButton1))
			{
				//TileSelect
				if(currentToolMode != TOOL_SELECT_TILE)
				{
					guiEvent = true;
					SetTileSelectEnabled(true);
				}
			}
			else if(CheckHit(guiButton2))
			{
				//Look-mode
				if(currentToolMode != TOOL_SELECT_TILE)
				{
					ToggleLookMode();
					guiEvent = true;
				}
			}
			else if(CheckHit(guiButton3))
			{
				//Dump map
				if(currentToolMode != TOOL_SELECT_TILE)
				{
					DumpMap();
					guiEvent = true;
				}
			}
			
		}
		
		// GetKey is true every frame while the key is held. In this else-if chain only the first
		// held key takes effect.
		if(!guiEvent)
		{
		
			//keyboard controls (FOR NONIPHONE TESTING) ***
			if(Input.GetKey(KeyCode.Alpha1))
			{
				SetTileSelectEnabled(true);
			}		
			else if(Input.GetKey(KeyCode.Alpha2))
			{
				selectedTileType = 2;
			}
			else if(Input.GetKey(KeyCode.Alpha3))
			{
				selectedTileType = 3;
			}
			else if(Input.GetKey(KeyCode.Alpha4))
			{
				selectedTileType = 4;
			}
			else if(Input.GetKey(KeyCode.Alpha5))
			{
				selectedTileType = 5;
			}
			else if(Input.GetKey(KeyCode.Alpha6))
			{
				selectedTileType = 6;
			}
			else if(Input.GetKey(KeyCode.Alpha7))
			{
				selectedTileType = 7;
			}
			else if(Input.GetKey(KeyCode.Alpha8))
			{
				selectedTileType = 8;
			}
			else if(Input.GetKey(KeyCode.M))
			{
				currentToolMode = TOOL_LOOK;
			}
			else if(Input.GetKey(KeyCode.D))
			{
				currentToolMode = TOOL_DRAW;
			}
			
			if(currentToolMode == TOOL_DRAW)
			{
				
				// Paints on the press frame only, so holding the button down doesn't paint while
				// dragging.
				if(Input.GetMouseButtonDown(0))
				{
					CheckTileHit(Input.mousePosition);
				}
			}
			else if(currentToolMode == TOOL_LOOK)
			{
				// Touch drag on the device; mouse drag in the editor.
				if(!keysEnabled)
				{
					UpdateLookMode();
				}
				else
				{
					UpdateLookModeKeys();
				}
				
			}
			else if(currentToolMode == TOOL_SELECT_TILE)
			{
				if(Input.GetMouseButtonDown(0))
				{
					CheckSelectTileHit(Input.mousePosition);
				}
				
			}
		}
	}
	
	
	//SHOW TILESELECT
	public void SetTileSelectEnabled(bool isEnable)
	{
		// Exactly one of the two cameras renders: the palette camera while picking a tile, the
		// main camera otherwise. Closing the palette always returns to TOOL_DRAW, not to the
		// previous mode.
		if(isEnable)
		{
			currentToolMode = TOOL_SELECT_TILE;
			
			mainCamera.enabled = false;
			
		}
		else
		{
			currentToolMode = TOOL_DRAW;
			
			mainCamera.enabled = true;
		}
		
		tileSelectCamera.enabled = isEnable;
		
		SetGUIEnabled(!isEnable);
		
	}
	
	//SHOULD WE SHOW THE MAIN GUI OVERLAY TEXTURES
	public void SetGUIEnabled(bool isEnable)
	{
		// The overlay buttons are hidden while the palette is open.
		guiButton1.enabled = isEnable;	
		guiButton2.enabled = isEnable;
		guiButton3.enabled = isEnable;
		guiButton4.enabled = isEnable;
		guiButton5.enabled = isEnable;
		guiButton6.enabled = isEnable;
		guiButton7.enabled = isEnable;
		guiButton8.enabled = isEnable;
		guiButtonBackground.enabled = isEnable;
		
		guiZoomIn.enabled = isEnable;
		guiZoomOut.enabled = isEnable;
		
		guiEnabled = isEnable;
	}
	
	
	//LOAD TILESELECT
	public void LoadTileSelect()
	{
		//determine how many columns and rows we expect
		int maxColumns = 11;
		int maxRows = 7;
		
		//number the palette tiles in order
		tileSelectLevel = new int[maxRows,maxColumns];
		
		for(int row = 0; row < maxRows; row ++)
		{
			for(int col = 0; col < maxColumns; col ++)
			{
				// Row-major numbering, e.g. row 2, column 3 gives 2 * 11 + 3 = 25; row 6, column 9
				// gives 75, which is not below numberOfTiles, so that cell shows 0.
				int tileNumber = (row * maxColumns) + col;				
				if(tileNumber < numberOfTiles)
				{
					tileSelectLevel[row,col] = tileNumber;
				}
				else
				{
					tileSelectLevel[row,col] = 0; 
				}
			}
		}
		
		float tileSelectWidth = 8f;
		float tileSelectHeight = 8f;
		// Gap between palette cells, so cell centres are 8.5 units apart. The vertical spacing
		// uses the same gap.
		float tileSelectXOffset = 0.5f;
		
		int[,] tileTypesArray = tileSelectLevel;
		int levelWidth = tileTypesArray.GetLength(1);
		int levelHeight = tileTypesArray.GetLength(0);
		tileSelectTiles = new Transform[levelHeight,levelWidth];
		
		int tileType; // Current tile type. Used to check if tile should exist or not.			
		Vector3 tileInsPos = new Vector3(0,0,0);
		// Places the palette far below the map at y = -10000.
		Vector3 levelStartPos = new Vector3 (0,-10000,0);
		
		for(int y=0;y<levelHeight;y++)
		{			
			for(int x=0;x<levelWidth;x++)
			{
				tileType = tileTypesArray[y,x];
				
				tileInsPos.x = levelStartPos.x + (x * tileSelectWidth) + (x *tileSelectXOffset);
				tileInsPos.y = levelStartPos.y - (y * tileSelectHeight) - (y *tileSelectXOffset);
				
				// Palette values are all 0 or more, so every cell gets a tile.
				if(tileType>-1)
				{	
					tileSelectTiles[y,x] = (Transform)Instantiate(tileGenericSelect, tileInsPos, tileGenericSelect.rotation);
					
					SetTileFrame(tileType, tileSelectTiles[y,x].renderer.material);
					
					EditorTile tileSelectTile = tileSelectTiles[y,x].GetComponent("EditorTile") as EditorTile;
					// The stored ID is what CheckSelectTileHit reads back when this cell is
					// clicked.
					tileSelectTile.SetTileID(tileType);
				}
			}
		}
		
	}
	
	//SET FRAME OF CONTAINING MATERIAL
	private void SetTileFrame (int tileType, Material targetMaterial)
	{		
		// Picks a frame on a 16 x 16 tile sheet, where each frame is 1/16 = 0.0625 of the texture.
		// The if/else gives the same result as tileType % 16 for non-negative numbers. Texture V
		// runs upward, so rows are counted down from 0.9375. Example: tile 27 gives column 11 and
		// row 1, so the offset is (0.6875, 0.875). Tile numbers 0 to 255 fit on the sheet.
		int tileFrameX = 0;
		
		if(tileType >= 16)
		{
			tileFrameX = tileType % 16;
		}
		else
		{
			tileFrameX = tileType;
		}
		
		int tileFrameY = tileType / 16;
		
		
		float tileUVXOffset = tileFrameX * 0.0625f;
		float tileUVYOffset = tileFrameY * 0.0625f;
		
		// In Unity, renderer.material gives each renderer its own material instance, so every tile
		// keeps its own offset.
		targetMaterial.mainTextureOffset = new Vector2(tileUVXOffset, 0.9375f - tileUVYOffset);
		targetMaterial.mainTextureScale = new Vector2(0.0625f, 0.0625f);
	}
	
	
	//LOAD LEVEL DEFINITION INTO ARRAY
	public void LoadMap()
	{
		if(useSavedMap)
		{			
			blankLevel = GetLevel(savedMapNumber);
		}
		else
		{
			// Generated map: 30 rows by 150 columns, all empty except a strip in the top-left
			// corner.
			blankLevel = new int[maxTilesHigh, maxTilesWide];
			
			//blank out the whole level array with -1 (empty)
			for(int row = 0; row < maxTilesHigh; row ++)
			{
				for(int col = 0; col < maxTilesWide; col ++)
				{
					blankLevel[row,col] = -1;
				}
			}
			
			//build a floor area
			for(int row = 0; row < 4; row ++)
			{
				for(int col = 0; col < 8; col ++)
				{
					if(row == 1) //row 1 use bonus tile just to test :)
					{
						blankLevel[row,col] = 2;
					}
					else
					{
						blankLevel[row,col] = 0;
					}
				}
			}
		}
		
		//create tiles
		tileWidth = GlobalSettings.tileWidth;
		tileHeight = GlobalSettings.tileHeight;
				
		int[,] tileTypesArray = blankLevel;
		int levelWidth = tileTypesArray.GetLength(1);
		int levelHeight = tileTypesArray.GetLength(0);
		levelTiles = new Transform[levelHeight,levelWidth];
		
		int tileType; // Current tile type. Used to check if tile should exist or not.			
		Vector3 tileInsPos = new Vector3(0,0,0);
		Vector3 levelStartPos = new Vector3 (0,0,0);
		
		int i = 0;
		for(int y=0;y<levelHeight;y++)
		{			
			for(int x=0;x<levelWidth;x++)
			{
				tileType = tileTypesArray[y,x];
				
				// Column x goes right and row y goes down, e.g. with 10-unit tiles, cell (3, 5) is
				// placed at (30, -50).
				tileInsPos.x = levelStartPos.x + (x*tileWidth);
				tileInsPos.y = levelStartPos.y - (y*tileHeight);
				
				if(tileType>-1)
				{	
					bool allowCreateTile = true;
					// A generic tile in a saved map is kept only if one of its eight neighbours is
					// above 0. Turning a dropped cell into -1 doesn't change later checks, because
					// those only look for values above 0.
					if(tileType==0)
					{
						//Generic Tiles - do a check against nearby tiles to make sure at least ONE tile is in an adjacent space.
						allowCreateTile=HasActualTileAdjacent(x,y);
					}
					
					// Generated maps keep every tile, including generic ones with no neighbours.
					if(allowCreateTile || !useSavedMap)
					{
						levelTiles[y,x] = (Transform)Instantiate(tileGeneric, tileInsPos, tileGeneric.rotation);
						
						SetTileFrame(tileType, levelTiles[y,x].renderer.material);
						
						EditorTile tileCheck = levelTiles[y,x].GetComponent("EditorTile") as EditorTile;
						tileCheck.SetTileID(tileType);
						
		               	i++; 	
					}
					else
					{
						//blank tile (-1 to nullify the duplicates)
						blankLevel[y,x] = -1;
					}
				}
			}
			
			// Runs once per row, so it logs the running total of created tiles after each row.
			Debug.Log ("EDITOR INSTCOUNT: " + i); 
		}

	}
	
	
	
	//Check whether there is 'actual' tiles adjacent (to tell whether a generic tile should render)
	private bool HasActualTileAdjacent (int xPos, int yPos)
	{
		
		// Checks the eight surrounding cells, stopping at the first one above 0. Cells outside
		// maxTilesWide by maxTilesHigh are skipped, so edge cells have fewer neighbours to test.
		int xReal = xPos - 1;
		int yReal = yPos - 1;
		
		if(xReal>=0 && yReal>=0 && xReal< maxTilesWide && yReal < maxTilesHigh) // bounds check just in case
		{
			if(blankLevel[yReal,xReal] > 0)
			{
				return true;
			}
		}
		
		xReal = xPos-1;
		yReal = yPos;
		if(xReal>=0 && yReal>=0 && xReal< maxTilesWide && yReal < maxTilesHigh)
		{
			if(blankLevel[yReal,xReal] > 0)
			{
				return true;
			}
		}
		
		xReal = xPos;
		yReal = yPos - 1;
		if(xReal>=0 && yReal>=0 && xReal< maxTilesWide && yReal < maxTilesHigh)
		{
			if(blankLevel[yReal,xReal] > 0)
			{
				return true;
			}
		}
		
		xReal = xPos;
		yReal = yPos + 1;
		if(xReal>=0 && yReal>=0 && xReal< maxTilesWide && yReal < maxTilesHigh)
		{
			if(blankLevel[yReal,xReal] > 0)
			{
				return true;
			}
		}
		
		xReal = xPos + 1;
		yReal = yPos + 1;
		if(xReal>=0 && yReal>=0 && xReal< maxTilesWide && yReal < maxTilesHigh)
		{
			if(blankLevel[yReal,xReal] > 0)
			{
				return true;
			}
		}
		
		xReal = xPos + 1;
		yReal = yPos;
		if(xReal>=0 && yReal>=0 && xReal< maxTilesWide && yReal < maxTilesHigh)
		{
			if(blankLevel[yReal,xReal] > 0)
			{
				return true;
			}
		}
		
		xReal = xPos + 1;
		yReal = yPos - 1;
		if(xReal>=0 && yReal>=0 && xReal< maxTilesWide && yReal < maxTilesHigh)
		{
			if(blankLevel[yReal,xReal] > 0)
			{
				return true;
			}
		}
		
		xReal = xPos - 1;
		yReal = yPos + 1;
		if(xReal>=0 && yReal>=0 && xReal< maxTilesWide && yReal < maxTilesHigh)
		{
			if(blankLevel[yReal,xReal] > 0)
			{
				return true;
			}
		}
		
		return false;
	}
	
	
	//TILESELECT TILE HIT
	private void CheckSelectTileHit(Vector2 touchPos)
	{
		// The ray comes from the palette camera, so only the palette grid sits in its view.
		Ray ray = tileSelectCamera.ScreenPointToRay(touchPos);
		RaycastHit hitInfo;
		
		if (Physics.Raycast (ray, out hitInfo)) 
		{
			Transform transHit = hitInfo.transform;			
			
			EditorTile tileChosen = transHit.GetComponent("EditorTile") as EditorTile;
			selectedTileType = tileChosen.GetTileID();
			Debug.Log("SELECT TILE:" + selectedTileType);

			// Choosing a tile closes the palette and returns to drawing.
			SetTileSelectEnabled(false);
		} 
		else 
		{
			Debug.Log("FAILED SELECT HIT");
		}
	}
	
	
	//LEVELTILE HIT
	private void CheckTileHit(Vector2 touchPos)
	{
		// Turns a screen click into map cells: raycast, then divide the hit tile's world position
		// by 10 (y by -10). Example: a tile at (30, -50) becomes column 3, row 5.
		Ray ray = mainCamera.ScreenPointToRay(touchPos);
		RaycastHit hitInfo;
		
		if (Physics.Raycast (ray, out hitInfo)) 
		{
			float xPos2 = hitInfo.transform.position.x / 10f;
			float yPos2 = hitInfo.transform.position.y / -10f;
			Debug.Log("HIT TILE: (" + xPos2 + "," + yPos2 + ")");
						
			SetTileAtPos((int)xPos2, (int)yPos2, selectedTileType);
			
			//Figure out whether we are allowed to place a 'grass' blank tile
			if(!IsFillerTile(selectedTileType))
			{
				CreateSolidFillTilesBelow((int)xPos2, (int)yPos2);
			}
			
			// Then every empty neighbour of the clicked cell becomes tile 0.
			CreateSurroundingBlankTiles((int)xPos2, (int)yPos2);
			
		}
	}

	private bool IsFillerTile(int tileType)
	{
		// Tiles 27 to 31 and the generic tile 0 count as filler; placing them adds no filler
		// column below.
		if(tileType == 27 || 
			tileType == 28 || 
			tileType == 29 || 
			tileType == 30 || 
			tileType == 31)
		{
			return true;
		}
		if(tileType == 0)
		{
			return true;
		}
		return false;
	}
	
	
	//Returns a WEIGHTED RANDOM filler tile
	private int GetRandomFillTile()
	{
		int[] fillTiles = randFillTileWeights;
		// Random.Range with integers excludes the upper bound, so the index is 0 to 15 and covers
		// the whole weights table.
		return fillTiles[UnityEngine.Random.Range(0,fillTiles.Length)];
	}
	
	//Creates a set of blank solid walls with grass below when you add something down that is NOT a filler tile
	//top fills with grass
	private void CreateSolidFillTilesBelow(int xPos, int yPos)
	{
		// Rows yPos+1 to yPos+4 in the same column are filled, but only where the cell is empty
		// (-1) or generic (0), so existing real tiles stay. A new random tile is drawn for each
		// row even when that row is skipped. Each filled cell also gets its empty neighbours
		// turned into tile 0.
		int xReal = xPos;
		int yReal = yPos+1;
		int newTileType = GetRandomFillTile();
		
		if(xReal>=0 && yReal>=0 && xReal< maxTilesWide && yReal < maxTilesHigh) // bounds check just in case
		{
			if(blankLevel[yReal,xReal] <= 0)
			{
				SetTileAtPos(xReal, yReal, newTileType);
				CreateSurroundingBlankTiles(xReal, yReal);
			}
		}
		
		newTileType = GetRandomFillTile();
		xReal = xPos;
		yReal = yPos+2;
		if(xReal>=0 && yReal>=0 && xReal< maxTilesWide && yReal < maxTilesHigh) // bounds check just in case
		{
			if(blankLevel[yReal,xReal] <= 0)
			{
				SetTileAtPos(xReal, yReal, newTileType);
				CreateSurroundingBlankTiles(xReal, yReal);
			}
		}
		
		newTileType = GetRandomFillTile();
		xReal = xPos;
		yReal = yPos+3;
		if(xReal>=0 && yReal>=0 && xReal< maxTilesWide && yReal < maxTilesHigh) // bounds check just in case
		{
			if(blankLevel[yReal,xReal] <= 0)
			{
				SetTileAtPos(xReal, yReal, newTileType);
				CreateSurroundingBlankTiles(xReal, yReal);
			}
		}
		
		newTileType = GetRandomFillTile();
		xReal = xPos;
		yReal = yPos+4;
		if(xReal>=0 && yReal>=0 && xReal< maxTilesWide && yReal < maxTilesHigh) // bounds check just in case
		{
			if(blankLevel[yReal,xReal] <= 0)
			{
				SetTileAtPos(xReal, yReal, newTileType);
				CreateSurroundingBlankTiles(xReal, yReal);
			}
		}
	}
	
	
	//Creates surrounding blank tiles (invisible tiles used to mask enemies)
	private void CreateSurroundingBlankTiles(int xPos, int yPos)
	{
		// Checks all eight neighbours within the fixed bounds; only cells that are -1 become tile
		// 0, so existing tiles are never replaced here.
		int xReal = xPos+1;
		int yReal = yPos+1;
		if(xReal>=0 && yReal>=0 && xReal< maxTilesWide && yReal < maxTilesHigh) // bounds check just in case
		{
			if(blankLevel[yReal,xReal] == -1)
			{
				SetTileAtPos(xReal, yReal, 0);
			}
		}
		
		xReal = xPos;
		yReal = yPos+1;
		if(xReal>=0 && yReal>=0 && xReal< maxTilesWide && yReal < maxTilesHigh) // bounds check just in case
		{
			if(blankLevel[yReal,xReal] == -1)
			{
				SetTileAtPos(xReal, yReal, 0);
			}
		}
		
		xReal = xPos+1;
		yReal = yPos;
		if(xReal>=0 && yReal>=0 && xReal< maxTilesWide && yReal < maxTilesHigh) // bounds check just in case
		{
			if(blankLevel[yReal,xReal] == -1)
			{
				SetTileAtPos(xReal, yReal, 0);
			}
		}
		
		
		xReal = xPos-1;
		yReal = yPos;
		if(xReal>=0 && yReal>=0 && xReal< maxTilesWide && yReal < maxTilesHigh) // bounds check just in case
		{
			if(blankLevel[yReal,xReal] == -1)
			{
				SetTileAtPos(xReal, yReal, 0);
			}
		}
		
		xReal = xPos;
		yReal = yPos-1;
		if(xReal>=0 && yReal>=0 && xReal< maxTilesWide && yReal < maxTilesHigh) // bounds check just in case
		{
			if(blankLevel[yReal,xReal] == -1)
			{
				SetTileAtPos(xReal, yReal, 0);
			}
		}
		
		xReal = xPos+1;
		yReal = yPos-1;
		if(xReal>=0 && yReal>=0 && xReal< maxTilesWide && yReal < maxTilesHigh) // bounds check just in case
		{
			if(blankLevel[yReal,xReal] == -1)
			{
				SetTileAtPos(xReal, yReal, 0);
			}
		}
		
		xReal = xPos-1;
		yReal = yPos+1;
		if(xReal>=0 && yReal>=0 && xReal< maxTilesWide && yReal < maxTilesHigh) // bounds check just in case
		{
			if(blankLevel[yReal,xReal] == -1)
			{
				SetTileAtPos(xReal, yReal, 0);
			}
		}
		
		xReal = xPos-1;
		yReal = yPos-1;
		if(xReal>=0 && yReal>=0 && xReal< maxTilesWide && yReal < maxTilesHigh) // bounds check just in case
		{
			if(blankLevel[yReal,xReal] == -1)
			{
				SetTileAtPos(xReal, yReal, 0);
			}
		}
	}
	
	//ZOOMIN
	public void ZoomIn()
	{
		// Moves the camera 10 units along z; the look-mode pan speed scales with |z|, so panning
		// slows as the camera moves closer to z = 0.
		mainCamera.transform.position = new Vector3(mainCamera.transform.position.x, mainCamera.transform.position.y, mainCamera.transform.position.z + 10);
	}
	
	//ZOOMOUT
	public void ZoomOut()
	{
		mainCamera.transform.position = new Vector3(mainCamera.transform.position.x, mainCamera.transform.position.y, mainCamera.transform.position.z - 10);
	}
	
	
	//CHECK CLICK OF GUI
	public bool CheckHit (GUITexture checkTex)
	{
		// Tests the mouse position in the editor, or the first touch on the device, against the
		// texture's screen area. It returns false when there is no touch and no mouse input.
		if(iPhoneInput.touchCount > 0 || keysEnabled)
		{
			float clickX = 0;
			float clickY = 0;
			
			
			if(keysEnabled)
			{
				clickX = Input.mousePosition.x;
				clickY = Input.mousePosition.y;
			}
			else
			{
				clickX = iPhoneInput.touches[0].position.x;
				clickY = iPhoneInput.touches[0].position.y;
			}
			
            if (checkTex.HitTest(new Vector3(clickX,clickY,0)))
            {
            	return true;
            }
			else
			{
				return false;
			}
		}
		else
		{
			return false;
		}
	}
	
	//Dump Map
	private void DumpMap()
	{
		// One line per row, values separated by commas with no trailing comma. This matches
		// GetLevel's format, so the output can be saved as a level text asset.
		StringBuilder sb = new StringBuilder();
		
		for(int rowIndex = 0; rowIndex < maxTilesHigh; rowIndex++)
		{
			for(int colIndex = 0; colIndex < maxTilesWide; colIndex++)
			{
				int tileType = blankLevel[rowIndex,colIndex];
				//Get actual real number
				if(tileType == -1)
				{
					// Empty cells are written as 0; on reload, LoadMap's neighbour check decides
					// again which of those generic tiles appear.
					tileType = 0;
				}
				
				if(colIndex < maxTilesWide -1)
				{
					sb.Append(tileType + ",");
				}
				else
				{
					sb.Append(tileType);
				}
			}
			sb.Append("\n");
		}	
		
		Debug.Log (sb.ToString());
		
		// The file is written relative to the process's working directory, and an existing
		// DUMP.TXT is overwritten.
		StreamWriter writer = new StreamWriter("DUMP.TXT");
		writer.WriteLine(sb.ToString());
		writer.Flush();
		writer.Close();
	}
	
	/// <summary>
	/// Uses the same placement formula as LoadMap, so replaced tiles land exactly where loaded ones
	/// were.
	/// </summary>
	private Vector3 GetTileWorldPosFromMapPos (int mapX, int mapY)
	{						
		Vector3 tileInsPos = new Vector3(0,0,0);
		Vector3 levelStartPos = new Vector3 (0,0,0);
		
		tileInsPos.x = levelStartPos.x + (mapX*tileWidth);
		tileInsPos.y = levelStartPos.y - (mapY*tileHeight);
		return tileInsPos;
	}
	
	//Sets a tile at a position
	private void SetTileAtPos(int xPos, int yPos, int tileType)
	{
		Vector3 currentTileInsPos = GetTileWorldPosFromMapPos(xPos,yPos);
		
		Transform currentTile = levelTiles[yPos,xPos];
		
		// Setting a cell to the type it already holds does nothing, so the surrounding-tile passes
		// can run repeatedly at no cost.
		if(blankLevel[yPos,xPos] == tileType)
		{
			return; //ALREADY THE TILE NOT GOING TO CHANGE
		}
		
		
		if(currentTile != null)
		{
			//REMOVE TILE
			currentTile.position = new Vector3(-99999, -99999, -99999);
			//Add to Pool
			tilePool.Add(currentTile);
		}
		
		//change array
		blankLevel[yPos,xPos] = tileType;
		
		//check pool for existing tiletypes
		foreach(Transform tile in tilePool)
		{
			EditorTile tileCheck = tile.GetComponent("EditorTile") as EditorTile;
			if(tileCheck.GetTileID() == tileType)
			{
				// A pooled tile with the same ID already shows the right frame, so SetTileFrame is
				// not called again.
				tile.position = currentTileInsPos;
				levelTiles[yPos,xPos] = tile;
				//remove from pool
				tilePool.Remove(tile);
				return;
			}
		}
		
		//if we got here then no tiletype found
		levelTiles[yPos,xPos] = (Transform)Instantiate(tileGeneric, currentTileInsPos, tileGeneric.rotation);
		SetTileFrame(tileType, levelTiles[yPos,xPos].renderer.material);
		EditorTile tileCheck2 = levelTiles[yPos,xPos].GetComponent("EditorTile") as EditorTile;
		tileCheck2.SetTileID(tileType);
	}
	
	private void ToggleLookMode()
	{
		if(currentToolMode == TOOL_LOOK)
		{
			currentToolMode = TOOL_DRAW;
		}
		else
		{
			currentToolMode = TOOL_LOOK;
		}
	}
	
	private void UpdateLookMode()
	{
		if(currentToolMode == TOOL_LOOK)
		{
			// Look-mode double tap: the timer counts up between Fire1 presses, and a press within
			// doubleTapDelay of the previous one switches back to drawing.
			timeSinceLastLookTap += Time.deltaTime;
			
			lookArrowFlashTimer += Time.deltaTime;
			if(lookArrowFlashTimer >= lookArrowFlashDelay)
			{
				lookArrowFlashTimer = 0.0f;			
			}
			
			if(Input.GetButtonDown("Fire1"))
			{
				if(timeSinceLastLookTap < doubleTapDelay)
				{		
					ToggleLookMode();
					timeSinceLastLookTap = 0.0f;
					return;
				}
				else
				{
					timeSinceLastLookTap = 0.0f;
				}
			}
		}
		
		
		// Touch panning. The first frame of a touch stores the anchors, and later frames move the
		// camera by the finger's offset times -0.7 times |z|/40. Example: at z = -40 the factor is
		// 1, so a 100-pixel drag to the right moves the camera 70 units left along its own x axis.
		// Translate uses the camera's local axes.
		int touchCount = iPhoneInput.touchCount;
		if(touchCount == 0)
		{
			lastFingerId = -1;
		}
		
		for(int i = 0; i < touchCount; i++)
		{
			iPhoneTouch touch = iPhoneInput.GetTouch (i);
			Vector2 touchPos = touch.position;
			
			if(lastFingerId == -1 || lastFingerId != touch.fingerId)
			{
				lastFingerId = touch.fingerId;
				currentTouchStartPos = touchPos;
				currentTouchCamPos = mainCamera.transform.position;
			}
			else
			{
				float zoomFract = Mathf.Abs(mainCamera.transform.position.z) / 40;
				Vector2 touchDiff = (touchPos - currentTouchStartPos);
				
				float deltaYMod = -0.7f;
				
				mainCamera.transform.position = currentTouchCamPos;
				mainCamera.transform.Translate(new Vector3(touchDiff.x*deltaYMod*zoomFract,touchDiff.y*deltaYMod*zoomFract,0));
			}
		}
	}	
	
	private void UpdateLookModeKeys()
	{
		if(currentToolMode == TOOL_LOOK)
		{
			timeSinceLastLookTap += Time.deltaTime;
			
			lookArrowFlashTimer += Time.deltaTime;
			if(lookArrowFlashTimer >= lookArrowFlashDelay)
			{
				lookArrowFlashTimer = 0.0f;			
			}
			
			if(Input.GetButtonDown("Fire1"))
			{
				if(timeSinceLastLookTap < doubleTapDelay)
				{		
					ToggleLookMode();
					timeSinceLastLookTap = 0.0f;
					return;
				}
				else
				{
					timeSinceLastLookTap = 0.0f;
				}
			}
		}
		
		// Mouse panning while button 0 is held: each frame moves by the inverted mouse delta times
		// deltaTime times 100 times |z|/20, so the pan is faster when the camera is farther from z
		// = 0.
		if(Input.GetMouseButton(0))
		{
			Debug.Log ("Zoom level:" + mainCamera.transform.position.z);
			float zoomFract = Mathf.Abs(mainCamera.transform.position.z) / 20;
			
			float moveX = -Input.GetAxis ("Mouse X");
			float moveY = -Input.GetAxis ("Mouse Y");
			mainCamera.transform.Translate(new Vector3(moveX * Time.deltaTime * dragSpeedKeys * zoomFract, moveY * Time.deltaTime * dragSpeedKeys * zoomFract, 0));
		}
	}
	
	
	// LEVEL RETRIEVAL
	public int[,] GetLevel(int levelNumber)
	{
		int[,] outputArray = null;
		
		// Reads Resources/Levels/Level{levelNumber} as text.
		TextAsset levelAsset = (TextAsset) Resources.Load("Levels/Level" + levelNumber, typeof(TextAsset));
									
		//Stream asset into my Document
		string contents = levelAsset.text;
											
		//Split the files line by line
		string[] lines = contents.Split('\n');
		
		//Determine array size using lines in text file
		//Calc Array size when empty length line is encountered
		int rowCount = 0;
		// Rows are counted up to the first blank line (after Trim, which also strips a trailing
		// \r), so anything after that line is ignored. An empty asset gives zero rows and the
		// method returns null.
		for (int i = 0; i < lines.Length; i++)
		{
			string rowLine = lines[i].Trim();
			if(!rowLine.Equals(string.Empty))
			{
				rowCount++;
			}
			else
			{
				break;
			}
		}
		
		//Determine count line size
		bool calcColCount = false;
		int calcColSize = 0;
		int calcRowSize = rowCount;
		for (int i = 0; i < rowCount; i++)
		{
			string rowLine = lines[i].Trim();
			string[] rowItems = rowLine.Split(',');
			
			if(!calcColCount)
			{
				// The first row sets the column count. A later row with more values throws
				// IndexOutOfRangeException, a row with fewer leaves the rest as 0, and a
				// non-numeric value makes int.Parse throw FormatException.
				calcColSize = rowItems.Length;
				outputArray = new int[calcRowSize,calcColSize];
				calcColCount = true;
				Debug.Log ("FOUND DIMENSIONS:" + calcColSize + " - " + calcRowSize);
			}
			
			for(int j = 0; j < rowItems.Length; j++)
			{
				outputArray[i,j] = int.Parse(rowItems[j].Trim());
			}
		}
		
		return outputArray;
	}
}

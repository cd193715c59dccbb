/*
 * Builds a level from a comma-separated text grid of tile numbers: one combined quad mesh for the
 * tiles, token prefabs for two special tile numbers, and the grid coordinates of checkpoint and
 * finish tiles. LoadMap chooses the textures and level number from the mode flags in
 * GlobalSettings, and GetLevel parses the level text into an int grid. Each other positive cell
 * becomes a quad through AddTile, which appends to the shared vertex, UV and triangle lists.
 * BuildMesh then turns those lists into a Mesh on the object that Initialise created. Initialise
 * has to run before LoadMap, because it creates the lists and the checkpoint and finish lists that
 * LoadMap clears.
 */
using UnityEngine;
using System.Collections;

public class LevelSetup : MonoBehaviour {
	public Transform[] tileList;
	public Transform token2x;
	public Transform token3x;
	public Transform token5x;
	public Transform tokenLIFE;
	
	/// <summary>
	/// Maps a "column_row" key to the token Transform spawned in that cell; LoadMap destroys every
	/// entry before it loads a new level.
	/// </summary>
	public Hashtable tokenHash = new Hashtable();
	
	/// <summary>
	/// Indexed [row, column], with row 0 at the top of the level.
	/// </summary>
	public int[,] levelMap;
	private ArrayList verts;
	private ArrayList uvs;
	private ArrayList tris;
	/// <summary>
	/// Count of vertices added so far, used as the base index for the next quad's triangles.
	/// </summary>
	private int vertCount;
	private GameObject obj;
	public Material tileMaterial;
	public Material backgroundMaterial;
	public ArrayList checkPoints;
	public ArrayList finishPoints;
	public float tileWidth;
	public float tileHeight;
	
	public Shader fastShader;
	
	void Start () {
		Initialise();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Resets the geometry lists and destroys any earlier MapMesh object, so a rebuild does not
	/// leave the old mesh in the scene.
	/// </summary>
	public void Initialise () {
		verts = new ArrayList(1000); 
		uvs = new ArrayList(1000); 
		tris = new ArrayList(2000);
		vertCount = 0;
		
		if(obj != null) {
			Destroy(obj);	
		}
		
		obj = new GameObject("MapMesh");
		
		checkPoints = new ArrayList();
		finishPoints = new ArrayList();
	}
	
	/// <summary>
	/// pos is the quad's top-left corner; the vertices run top-left, top-right, bottom-right,
	/// bottom-left.
	/// </summary>
	public void AddTile (Vector3 pos, float width, float height, int tileIndex) {
		int tilesAcross = 11;	
		verts.Add(pos);
		verts.Add(pos+new Vector3(width, 0,0));
		verts.Add(pos+new Vector3(width, -height,0));
		verts.Add(pos+new Vector3(0, -height,0));
		
		
		//uv pack
		
		float u = tileIndex%tilesAcross;
		// Integer division runs before the float conversion, so tileIndex 25 gives u=3 and v=2 on
		// the 11-wide atlas. The top-left UV is then (3.00685/11.130435, 1-2.00685/11.130435),
		// about (0.2701, 0.8197). The inset pulls each corner slightly inside its cell, and v is
		// flipped so that atlas row 0 sits at the top of the texture.
		float v = tileIndex/tilesAcross;
		
		//UVs alternate inset using old system
		
		float tilesA = 11.130435f;
		float inset = 0.00685f;
		
		//normalize is dividing by 11 note
		uvs.Add(new Vector2((u+inset)/tilesA, 1-(v+inset)/tilesA));
		uvs.Add(new Vector2((u+1-inset)/tilesA, 1-(v+inset)/tilesA));
		uvs.Add(new Vector2((u+1-inset)/tilesA, 1-(v+1-inset)/tilesA));
		uvs.Add(new Vector2((u+inset)/tilesA, 1-(v+1-inset)/tilesA));
	
		// Two triangles (0,1,2) and (2,3,0), offset by vertCount, share the quad's diagonal.
		tris.Add(vertCount);
		tris.Add(vertCount+1);
		tris.Add(vertCount+2);
		tris.Add(vertCount+2);
		tris.Add(vertCount+3);
		tris.Add(vertCount);
		vertCount+=4;
	}
	
	/// <summary>
	/// Adds a renderer and a filter to obj on each call. The vertices are set before the triangles
	/// because Unity checks triangle indices against the current vertex count.
	/// </summary>
	private void BuildMesh () {
		obj.AddComponent(typeof(MeshRenderer));
		obj.renderer.material = tileMaterial;
		obj.renderer.material.mainTexture.anisoLevel = 2;
		obj.renderer.sharedMaterial.mainTexture.anisoLevel = 0;
		
		obj.renderer.sharedMaterial.shader = fastShader;
		
		MeshFilter fil = obj.AddComponent(typeof(MeshFilter)) as MeshFilter;
		
		Mesh mesh = new Mesh();
		fil.mesh = mesh;
		// Build vertex, UV and triangle arrays from tile list
		
		mesh.vertices = ArrayListToVector3(verts);
		mesh.uv = ArrayListToVector2(uvs);
		mesh.triangles = ArrayListToInt(tris);
		mesh.RecalculateNormals();
	}
	
	/// <summary>
	/// Unboxes each entry; a cast fails if the list holds a different type.
	/// </summary>
	private int[] ArrayListToInt (ArrayList targetList) {
		int[] newArray = new int[targetList.Count];
		for(int i=0; i<targetList.Count; i++) {
			newArray[i] = (int)targetList[i];
		}
		return newArray;
	}
	
	private Vector2[] ArrayListToVector2 (ArrayList targetList) {
		Vector2[] newArray = new Vector2[targetList.Count];
		for(int i=0; i<targetList.Count; i++) {
			newArray[i] = (Vector2)targetList[i];
		}
		return newArray;
	}
	
	private Vector3[] ArrayListToVector3 (ArrayList targetList) {
		Vector3[] newArray = new Vector3[targetList.Count];
		for(int i=0; i<targetList.Count; i++) {
			newArray[i] = (Vector3)targetList[i];
		}
		return newArray;
	}
	
	/// <summary>
	/// Mode priority is game of skate, then level select, then normal; the same order picks the
	/// location number and the level number.
	/// </summary>
	public void LoadMap () {
		
		
		if(GlobalSettings.gameOfSkateMode) {
			GlobalSettings.InitialiseGameOfSkateLevel();
		} else if(GlobalSettings.levelSelectMode) {
			GlobalSettings.InitialiseLevelSelectLevel();
		} else {
			GlobalSettings.InitialiseLevel();
		}
		
		string tn = string.Empty;
		if(GlobalSettings.gameOfSkateMode) {
			tn = string.Empty + GlobalSettings.skateLocationNumber;	
		} else if(GlobalSettings.levelSelectMode) {
			tn = string.Empty + GlobalSettings.levelSelectCurrentLocationNumber;	
		} else {
			tn = string.Empty + GlobalSettings.currentLocationNumber;	
		}
		
		
		tileMaterial.mainTexture = (Texture)Resources.Load("location" + tn + "_tiles", typeof(Texture));
		backgroundMaterial.mainTexture = (Texture)Resources.Load("location" + tn + "_background", typeof(Texture));
		
		checkPoints.Clear();
		finishPoints.Clear();
		foreach(Transform token in tokenHash.Values) {
			Destroy(token.gameObject);
		}
		tokenHash.Clear();
		tokenHash = new Hashtable();

		tileWidth = GlobalSettings.tileWidth;
		tileHeight = GlobalSettings.tileHeight;
		
			if(GlobalSettings.gameOfSkateMode) {
				levelMap = GetLevel (GlobalSettings.skateLevelNumber);	
			} else if(GlobalSettings.levelSelectMode) {
				levelMap = GetLevel (GlobalSettings.levelSelectCurrentLevelNumber);	
			} else {
				levelMap = GetLevel (GlobalSettings.currentLevelNumber);	
			}
			
		
			int bigCols = levelMap.GetLength(1);
			int bigRows = levelMap.GetLength(0);
			int tileNumber = 0;
			
			Vector3 pos = new Vector3(0,0,0);
			Vector3 tileStart = new Vector3(0,0,0);
			Vector3 tokenPos = new Vector3(0,0,0);
			
			Transform tokenToAdd = null;
			
			for(int i=0; i<bigRows; i++) {
				for(int j=0; j<bigCols; j++) {
					tileNumber = levelMap[i,j];
					
					// Cell (i,j) is placed at x = j*w - w/2 and y = -i*h + h/2, so rows go
					// downward. With w=h=1, cell (2,3) gets pos (2.5, -1.5).
					pos.x = tileStart.x + j*tileWidth;
					pos.y = tileStart.y - i*tileHeight;
					
					pos.x -= tileWidth/2;
					pos.y += tileHeight/2;
					
					if(tileNumber>0) {
						// Finish (46) and checkpoint (5) cells are stored as (column, row) and are
						// still drawn as tiles.
						if(tileNumber == 46) {
							finishPoints.Add(new Vector2(j, i));	
						} else if(tileNumber == 5) {
							checkPoints.Add(new Vector2(j, i));	
						}
						if(tileNumber != 42 && tileNumber != 43) {
							AddTile (pos, tileWidth, tileHeight, tileNumber);
						} else { //add power up token here in new system
							// The token goes at the horizontal centre of the cell's bottom edge.
							tokenPos = pos;
							tokenPos.x += tileWidth/2;
							tokenPos.y -= tileHeight;
							if(tileNumber == 42) { // life token
								tokenToAdd = tokenLIFE;
							} else if(tileNumber == 43){ //3x token
								tokenToAdd = token3x;
							}
							tokenHash.Add(j + "_" + i, (Transform) Instantiate(tokenToAdd, tokenPos, tokenToAdd.rotation));
						}
					}
				}	
			}
			
			BuildMesh();
		
	}
	
	/// <summary>
	/// A level number of 0 is treated as 1 and written back to the active mode's GlobalSettings
	/// field.
	/// </summary>
	public int[,] GetLevel (int levelNumber) {
		int[,] level = null;
		
		string gosmarker = string.Empty;
		
		if(levelNumber==0) {
			if(GlobalSettings.gameOfSkateMode) {
				GlobalSettings.skateLevelNumber = 1;
				levelNumber = 1;
			} else if(GlobalSettings.levelSelectMode) {
				GlobalSettings.levelSelectCurrentLevelNumber = 1;
				levelNumber = 1;
			} else {
				GlobalSettings.currentLevelNumber = 1;
				levelNumber = 1;
			}
		}
		
		if(GlobalSettings.gameOfSkateMode) {
			gosmarker = @"Levels/SKATELevels/Skate";
		} else {
			gosmarker = @"Levels/Level";
		}
		
		
		TextAsset myText = (TextAsset) Resources.Load(gosmarker+levelNumber, typeof(TextAsset));
		
		string levelText = myText.text;
		
		// Non-blank custom level text replaces the loaded asset's text.
		if(GlobalSettings.useCustomLevel) {
				if(!GlobalSettings.currentCustomLevel.Trim().Equals(string.Empty)) {
						levelText = GlobalSettings.currentCustomLevel;
					}
			}
		
		
		// Parsing stops at the first blank line. The row count is the number of lines before it,
		// and the column count is the widest of those lines. For "1,2,3\n4,5" this gives a 2x3
		// grid with level[1,2]=0, and LoadMap skips 0 cells.
		string[] lines = levelText.Trim().Split('\n');
		
		int numberOfLines = 0;
		int colCount = 0;
		
		for(int i=0; i<lines.Length; i++) {
			string lineContent = lines[i].Trim();
			
			if(!lineContent.Equals(string.Empty)) {
				numberOfLines++;
				colCount = Mathf.Max(colCount, lineContent.Split(',').Length);
			} else {
				break;
			}
		}
		
		bool haveDims = false;
		int rowCount = numberOfLines;
		
		for(int i=0; i<numberOfLines; i++){
			string lineContent = lines[i].Trim();
			string[] split = lineContent.Split(',');
			
			// Column count is the widest line's; a shorter line leaves its last cells empty.
			if(!haveDims) {
				level = new int[rowCount, colCount];
				haveDims = true;
			}
			
			for(int j=0; j<split.Length; j++) {
				if(!split[j].Trim().Equals(string.Empty)) {
					// Non-numeric entries make int.Parse throw.
					level[i, j] = int.Parse(split[j].Trim());
				}
			}
		}
		
		return level;
	}
}

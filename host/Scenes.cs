// The scenes the engine would load, built in code: each object with its components and the
// scripts' public fields wired as the scene would wire them.
using System;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Creates a named GameObject at (x, y, z) and adds the listed component types in order. The
    /// object is returned so callers can add typed components or set fields.
    /// </summary>
    static GameObject Make(string name, float x, float y, float z, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        foreach (Type component in components)
        {
            go.AddComponent(component);
        }
        return go;
    }

    /// <summary>
    /// Each sprite gets its own new material, so changing one sprite's sharedMaterial leaves the
    /// others as they are.
    /// </summary>
    static Transform Sprite(string name, float x, float y, float z)
    {
        GameObject go = Make(name, x, y, z, typeof(MeshRenderer));
        go.renderer.sharedMaterial = new Material();
        return go.transform;
    }

    /// <summary>
    /// Only a camera built with main set gets the MainCamera tag. The Camera component is returned
    /// rather than the object.
    /// </summary>
    static Camera MakeCamera(string name, float x, float y, float z, bool main)
    {
        GameObject go = Make(name, x, y, z, typeof(Camera));
        if (main)
        {
            go.tag = "MainCamera";
        }
        return (Camera)go.GetComponent(typeof(Camera));
    }

    /// <summary>
    /// Loads the named texture from Resources into a new material each call, so the two logos get
    /// separate materials with the same texture.
    /// </summary>
    static Material Textured(string textureName)
    {
        Material material = new Material();
        material.mainTexture = (Texture)Resources.Load(textureName, typeof(Texture));
        return material;
    }

    public static void BuildSplash()
    {
        // The camera sits at z -50, facing the logos at z 0 and the background behind them at z 5.
        MakeCamera("Main Camera", 0, 0, -50, true);
        StartSceneScript splash = Make("StartScene", 0, 0, 0).AddComponent<StartSceneScript>();
        splash.fendaRoBackground = Sprite("FendaRoBackground", 0, 0, 5);
        splash.fendaRoLogo = Sprite("FendaRoLogo", 0, 0, 0);
        splash.tgLogo = Sprite("TGLogo", 0, 0, 0);
        // Replaces the blank material that Sprite gave each logo with one textured from "Logos".
        splash.fendaRoLogo.renderer.sharedMaterial = Textured("Logos");
        splash.tgLogo.renderer.sharedMaterial = Textured("Logos");
        Make("Billing", 0, 0, 0, typeof(AndroidInAppBillingUtils));
        Make("Tapjoy", 0, 0, 0, typeof(TapjoyUtils));
        TGLogoScript logo = Make("TGLogo Skater Script", 0, 0, 0).AddComponent<TGLogoScript>();
        // The skater starts at (-6, -10, -1), one unit nearer the camera than the logos.
        logo.theSkater = Sprite("TGLogo Skater", -6, -10, -1);
    }

    /// <summary>
    /// Returns the skater.
    /// </summary>
    public static Transform BuildGame()
    {
        // The camera and the GUI root share x 32 and y -10.7, so GUI items that Text places at
        // offsets from the root line up with this camera.
        Camera camera = MakeCamera("Main Camera", 32, -10.7f, -50, true);
        Transform gui = Make("InGameGUI", 32, -10.7f, 0).transform;

        // LevelSetup's materials and shader are shared: the background renders with
        // level.backgroundMaterial, and SkaterControl gets the same fastShader instance.
        LevelSetup level = Make("LevelSetup", 0, 0, 0).AddComponent<LevelSetup>();
        level.tileMaterial = new Material();
        level.backgroundMaterial = new Material();
        level.fastShader = Shader.Find("Fast");
        level.tokenLIFE = Token("TokenLife");
        level.token2x = Token("Token2x");
        level.token3x = Token("Token3x");
        level.token5x = Token("Token5x");

        // The background sits at z 40, the farthest of the game objects from a camera at z -50.
        GameObject background = Make("Background", 32, -10.7f, 40, typeof(MeshRenderer), typeof(BackImageJitter));
        background.renderer.sharedMaterial = level.backgroundMaterial;

        SkaterControl control = Make("SkaterControl", 0, 0, 0).AddComponent<SkaterControl>();
        control.levelSetupScript = level;
        control.fastShader = level.fastShader;
        control.mainCamera = camera.transform;
        control.mainCameraActualCamera = camera;
        // The skater starts at (24, -5.7, 0). It is also what BuildGame returns, so the host can
        // print its position.
        control.theSkater = Sprite("Skater", 24, -5.7f, 0);
        control.tokenEmitter = Make("TokenEmitter", 0, 0, 0).AddComponent<ParticleEmitter>();
        control.midgroundLayer = Sprite("Midground", 40, -20, 20);
        control.loadingIcon = Sprite("LoadingIcon", 0, 0, -1);
        control.loadingIcon.gameObject.AddComponent<CubeRotator>();
        control.inGameGuiParent = gui;
        control.inGameGuiAtlasMaterial = Textured("GuiAtlas");
        control.guiTimer = Make("GUITimer", 0, 0, 0).AddComponent<GUIText>();
        control.GUI_hourglassTransform = Sprite("GUI_hourglass", 0, 0, -1);

        // Each sound is a separate object with its own AudioSource, named "Sound" plus the clip
        // name, such as SoundOllieHit.
        control.soundOllieHit = Sound("OllieHit");
        control.soundRailHit = Sound("RailHit");
        control.soundRailGrind = Sound("RailGrind");
        control.soundLedgeGrind = Sound("LedgeGrind");
        control.soundLand = Sound("Land");
        control.soundRolling = Sound("Rolling");
        control.soundSlam = Sound("Slam");
        control.soundAir = Sound("Air");
        control.soundToken = Sound("Token");
        control.soundAchievement = Sound("Achievement");
        control.soundBoost = Sound("Boost");
        control.soundExtraLife = Sound("ExtraLife");
        control.soundCarHorn = Sound("CarHorn");
        control.soundCheckPoint = Sound("CheckPoint");

        // HUD texts start empty, so Show lists them only after a script fills them in. They get no
        // collider.
        control.GUI_tokens3DText = Text("Tokens", "", gui, 0, 0, false);
        control.GUI_lives3DText = Text("Lives", "", gui, 0, 0, false);
        control.GUI_score3DText = Text("Score", "", gui, 0, 0, false);
        control.GUI_tricks3DText = Text("Tricks", "", gui, 0, 0, false);
        control.GUI_levelInfo = Text("LevelInfo", "", gui, 0, 8, false);
        // Each shadow sits 0.2 to the right of and 0.2 below its text: LevelInfo is at offset (0,
        // 8) and its shadow at (0.2, 7.8).
        control.GUI_levelInfoShadow = Text("LevelInfoShadow", "", gui, 0.2f, 7.8f, false);
        control.GUI_levelInfoSmaller = Text("LevelInfoSmaller", "", gui, 0, 4, false);
        control.GUI_levelInfoSmallerShadow = Text("LevelInfoSmallerShadow", "", gui, 0.2f, 3.8f, false);

        // The menu background is placed at the GUI root's position first and then parented to it.
        control.ingameMenuBackground = Sprite("MenuBackground", 32, -10.7f, 0);
        control.ingameMenuBackground.parent = gui;
        // Menu items get colliders so Show lists them as clickable. From the root at (32, -10.7),
        // RESUME GAME lands at y -2.7, NEW GAME at -10.7, MAIN MENU at -18.7, and YES and NO at x
        // 22 and 42, y -14.7. CONTINUE? is a label only.
        control.ingameMenuResumeGame = Text("RESUME GAME", "RESUME GAME", gui, 0, 8, true);
        control.ingameMenuNewGame = Text("NEW GAME", "NEW GAME", gui, 0, 0, true);
        control.ingameMenuMainMenu = Text("MAIN MENU", "MAIN MENU", gui, 0, -8, true);
        control.ingameMenuContinueGame = Text("CONTINUE?", "CONTINUE?", gui, 0, 8, false);
        control.ingameMenuContinueYes = Text("YES", "YES", gui, -10, -4, true);
        control.ingameMenuContinueNo = Text("NO", "NO", gui, 10, -4, true);
        return control.theSkater;
    }

    static Transform Token(string name)
    {
        // Tokens are parked at x -100000, far from where the game camera looks.
        GameObject token = Make(name, -100000, 0, 0, typeof(MeshRenderer), typeof(TokenRotationScript));
        token.renderer.sharedMaterial = new Material();
        return token.transform;
    }

    static GameObject Sound(string name)
    {
        return Make("Sound" + name, 0, 0, 0, typeof(AudioSource));
    }

    /// <summary>
    /// A TextMesh in front of the level that moves with the in-game GUI; a menu item also gets a
    /// collider so a click can hit it.
    /// </summary>
    static Transform Text(string name, string text, Transform gui, float x, float y, bool clickable)
    {
        // Positions are offsets from the GUI root, at z -1 so the text sits in front of sprites at
        // z 0. Parenting happens after placement, and Unity keeps the world position when a parent
        // is set.
        Transform item = Sprite(name, gui.position.x + x, gui.position.y + y, -1);
        item.gameObject.AddComponent<TextMesh>().text = text;
        if (clickable)
        {
            // The click box is 16 by 4 world units around the item's position.
            item.gameObject.AddComponent<BoxCollider>().size = new Vector3(16, 4, 1);
        }
        item.parent = gui;
        return item;
    }

    public static void BuildEditor()
    {
        LevelEditor editor = Make("LevelEditor", 0, 0, 0).AddComponent<LevelEditor>();
        // The main camera sits at (65, -40, -80). The tile select camera sits far below at y
        // -10025.5 and starts disabled, so at first Show looks for colliders through the main
        // camera only.
        editor.mainCamera = MakeCamera("Main Camera", 65, -40, -80, true);
        editor.tileSelectCamera = MakeCamera("Tile Select Camera", 42.5f, -10025.5f, -80, false);
        editor.tileSelectCamera.enabled = false;
        // Both tile prefabs are parked at x -100000. The generic tile's collider is 10 by 10, the
        // same as tileWidth and tileHeight, and the select tile's is 8 by 8.
        editor.tileGeneric = EditorTilePrefab("tileGeneric", 10);
        editor.tileGenericSelect = EditorTilePrefab("tileGenericSelect", 8);
        editor.guiButton1 = Button("TILE SELECT", 0);
        editor.guiButton2 = Button("LOOK", 1);
        editor.guiButton3 = Button("DUMP MAP", 2);
        editor.guiButton4 = Button("BUTTON 4", 3);
        editor.guiButton5 = Button("BUTTON 5", 4);
        editor.guiButton6 = Button("BUTTON 6", 5);
        editor.guiButton7 = Button("BUTTON 7", 6);
        editor.guiButton8 = Button("BUTTON 8", 7);
        editor.guiZoomIn = Button("ZOOM IN", 8);
        editor.guiZoomOut = Button("ZOOM OUT", 9);
        editor.guiButtonBackground = Make("BUTTON BAR", 0, 0, 0).AddComponent<GUITexture>();
        // The bar covers 480 by 44 pixels from the bottom-left corner, tall enough for the
        // buttons' 40-pixel height with a 2-pixel inset.
        editor.guiButtonBackground.pixelInset = new Rect(0, 0, 480, 44);
    }

    static Transform EditorTilePrefab(string name, float size)
    {
        GameObject tile = Make(name, -100000, 0, 0, typeof(MeshRenderer), typeof(EditorTile));
        tile.renderer.sharedMaterial = new Material();
        tile.AddComponent<BoxCollider>().size = new Vector3(size, size, 1);
        return tile.transform;
    }

    /// <summary>
    /// The editor's buttons sit in a row along the bottom of the screen.
    /// </summary>
    static GUITexture Button(string name, int index)
    {
        // Each button steps 0.1 in x for each index, so ZOOM OUT, index 9, sits at 0.9. Every
        // button has the same 44 by 40 inset.
        GUITexture button = Make(name, index * 0.1f, 0, 1).AddComponent<GUITexture>();
        button.pixelInset = new Rect(2, 2, 44, 40);
        return button;
    }
}

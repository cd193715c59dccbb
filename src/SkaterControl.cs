/*
 * Runs one skateboarding level: Update clamps the frame time, handles the pause and continue
 * menus, loads the tile map on its first pass and then drives a state machine of ready, playing,
 * level finished and game over. While playing, each frame reads touch or editor keys into DoTrick,
 * moves the skater with simple velocity physics, looks up the map tile under the skater and lets
 * TestCollision switch the move type between rolling, jumping, falling, grinding and slamming.
 * Tricks collect into a combo that is scored on landing and added to the score, lives, tokens,
 * checkpoints and achievements held in GlobalSettings, with separate fields for the level-select
 * run. The on-screen sprites are textured quads built in code and shown or hidden by shifting them
 * far along z. Start must run before the first Update, because it builds the tile lookup table,
 * text meshes and sprites that Update relies on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkaterControl : MonoBehaviour
{
    /// <summary>
    /// Skater velocity in world units per second (x forward, y up). UpdateMovement changes it and
    /// integrates it into the position each frame, and the event handlers below overwrite parts of
    /// it.
    /// </summary>
    Vector3 moveVector = Vector3.zero;
    Vector3 nextSkaterPos = Vector3.zero;

    public Transform loadingIcon;
    public LevelSetup levelSetupScript;
    public Transform theSkater;
    public Transform mainCamera;
    public Camera mainCameraActualCamera;
    public ParticleEmitter tokenEmitter;
    /// <summary>
    /// Material of the skater quad. SetSkaterFrame moves its texture offset and scale to show one
    /// cell of the sprite sheet, so each animation frame is a UV window and not a separate texture.
    /// </summary>
    private Material skaterFrames;

    public GameObject soundOllieHit;
    public GameObject soundRailHit;
    public GameObject soundRailGrind;
    public GameObject soundLedgeGrind;
    public GameObject soundLand;
    public GameObject soundRolling;
    public GameObject soundSlam;
    public GameObject soundAir;
    public GameObject soundToken;
    public GameObject soundAchievement;
    public GameObject soundBoost;
    public GameObject soundExtraLife;
    public GameObject soundCarHorn;
    public Transform midgroundLayer;
    public Transform ingameMenuContinueGame;
    public Transform ingameMenuContinueYes;
    public Transform ingameMenuContinueNo;
    public Transform ingameMenuResumeGame;
    public Transform ingameMenuMainMenu;
    public Transform ingameMenuNewGame;
    public Transform ingameMenuBackground;
    public GameObject soundCheckPoint;

    /// <summary>
    /// True from the first scoring trick until landing, a bail or a flush. While true,
    /// AddTrickToCombo adds tricks to the running combo instead of starting a new one.
    /// </summary>
    bool inTrickCombo = false;
    int tricksDisplayed = 0;
    int maxTricksDisplayed = 3;

    /// <summary>
    /// Counts up after a combo has ended. Once it reaches trickDisplayDelay (1 second),
    /// UpdateTrickDisplay clears the trick text.
    /// </summary>
    float trickDisplayTimer = 0f;
    float trickDisplayDelay = 1f;

    public GUIText guiTimer;
    string tricksDisplayText = string.Empty;
    /// <summary>
    /// Time spent off grinds since the last scored trick. CalculateTrickScore compares it with
    /// bigGapHangTime (1 second) to grant a 1.5x bonus, then resets it.
    /// </summary>
    float timeInAirSinceLastTrick = 0f;
    /// <summary>
    /// A grind trick asked for while the skater is not yet grinding is parked here, and
    /// UpdateTrickDisplay adds it to the combo on the first frame of grinding. TRICK_NONE (0) means
    /// nothing is waiting.
    /// </summary>
    int fillerTrickInWaiting;
    bool firstRun = true;

    float bigGapHangTime = 1f;

    bool bigTrickBonus = false;
    bool vehicleBonus = false;
    bool tokenBonus = false;
    bool comboBonus = false;
    /// <summary>
    /// Set to the whole-number combo multiplier when it is above 1; RefreshTrickDisplay resets it
    /// together with comboBonus.
    /// </summary>
    int comboMultiplier = 0;

    /// <summary>
    /// Multiplier applied to the combo score when greater than zero. TriggerTokenHit sets it to 3
    /// for map value 43, and a flush or bail resets it to 0.
    /// </summary>
    int tokenMultiplier = 0;

    /// <summary>
    /// Running combo score. The most recent trick (currentScoringTrick) is not in it yet: it is
    /// scored only when the next trick arrives or when EndTrickCombo closes the combo.
    /// </summary>
    float currentComboScore = 0f;
    int currentScoringTrick;
    /// <summary>
    /// Trick ids of the combo in progress, in the order they were added.
    /// </summary>
    ArrayList currentComboList = new ArrayList(10);
    /// <summary>
    /// Every landed combo turned into a string by ArrayListToString. AddCurrentComboScore counts
    /// earlier matches in it to cut the score of repeated combos. ResetGame clears it.
    /// </summary>
    ArrayList comboList = new ArrayList(100);
    public Shader fastShader;

    /// <summary>
    /// Map cell values treated as pickups: Update passes any corner cell with a value from 42 to 45
    /// to TriggerTokenHit, which acts only on 42 and 43.
    /// </summary>
    int TOKEN_LIFE_INDEX = 42;
    int TOKEN_2X_INDEX = 43;
    int TOKEN_3X_INDEX = 44;
    int TOKEN_5X_INDEX = 45;
    /// <summary>
    /// Score step for extra lives. AddCurrentComboScore grants a life when a combo moves the score
    /// past a multiple of 30000; for example, going from 29500 to 31000 moves the count from 0 to
    /// 1, so one AddLife runs.
    /// </summary>
    float extraLifeScore = 30000;

    float tileWidth;
    float tileHeight;
    float tileZPos;

    /// <summary>
    /// Length of tileMappings, so map cell values must stay below 75 to be looked up.
    /// </summary>
    int numberOfTiles = 75;

    #region TILES
    /// <summary>
    /// One shared Tile object per tile behaviour. Start maps many map values onto them, and several
    /// values reuse the same instance.
    /// </summary>
    Tile1 tile1 = new Tile1();
    Tile2 tile2 = new Tile2();
    Tile3 tile3 = new Tile3();
    Tile4 tile4 = new Tile4();
    Tile5 tile5 = new Tile5();
    Tile6 tile6 = new Tile6();
    Tile7 tile7 = new Tile7();
    Tile8 tile8 = new Tile8();
    Tile9 tile9 = new Tile9();
    Tile10 tile10 = new Tile10();
    Tile11 tile11 = new Tile11();
    Tile16 tile16 = new Tile16();
    Tile17 tile17 = new Tile17();
    Tile18 tile18 = new Tile18();
    Tile19 tile19 = new Tile19();
    Tile20 tile20 = new Tile20();
    Tile21 tile21 = new Tile21();
    Tile23 tile23 = new Tile23();
    Tile24 tile24 = new Tile24();
    Tile25 tile25 = new Tile25();
    Tile26 tile26 = new Tile26();
    Tile32 tile32 = new Tile32();
    Tile33 tile33 = new Tile33();
    Tile34 tile34 = new Tile34();
    Tile35 tile35 = new Tile35();
    Tile36 tile36 = new Tile36();
    Tile37 tile37 = new Tile37();
    Tile38 tile38 = new Tile38();
    Tile39 tile39 = new Tile39();
    Tile40 tile40 = new Tile40();
    Tile41 tile41 = new Tile41();
    Tile44 tile44 = new Tile44();
    Tile46 tile46 = new Tile46();
    Tile47 tile47 = new Tile47();
    Tile48 tile48 = new Tile48();
    Tile49 tile49 = new Tile49();
    Tile50 tile50 = new Tile50();
    Tile51 tile51 = new Tile51();
    Tile52 tile52 = new Tile52();
    Tile53 tile53 = new Tile53();
    Tile54 tile54 = new Tile54();
    Tile55 tile55 = new Tile55();
    Tile56 tile56 = new Tile56();
    Tile57 tile57 = new Tile57();
    Tile59 tile59 = new Tile59();
    Tile61 tile61 = new Tile61();
    Tile62 tile62 = new Tile62();
    Tile67 tile67 = new Tile67();
    Tile70 tile70 = new Tile70();
    Tile71 tile71 = new Tile71();
    Tile72 tile72 = new Tile72();
    Tile74 tile74 = new Tile74();
    #endregion

    /// <summary>
    /// Seconds per animation frame for every frame list. For example, the 16-frame victory list
    /// plays in about 0.48 seconds.
    /// </summary>
    float frameDelay = 0.03f;

    /// <summary>
    /// Downward acceleration in units per second squared, applied only while jumping or falling.
    /// </summary>
    float gravityForce = 170f;
    /// <summary>
    /// Lowest vertical speed allowed. UpdateMovement clamps moveVector.y to it after all other
    /// changes, so falls never go faster than 70 units per second.
    /// </summary>
    float maxFallingSpeed = -70f;
    float kickerBoostForce = 2.5f;
    /// <summary>
    /// Negative factor that turns downward speed into forward drag while falling. With y = -50 the
    /// drag is 30 units per second squared, which at a 0.02 second step takes 0.6 off x.
    /// </summary>
    float fallingParabolicSlowdown = -0.6f;
    /// <summary>
    /// Vertical take-off speeds used by OnJumpStart: leaving a grind or a fall uses popGrindForce,
    /// a jump right after a manual uses popManualForce, and anything else uses popNormalForce.
    /// Start raises all three in mega pop mode.
    /// </summary>
    float popGrindForce = 40f;
    float popManualForce = 40f;
    float popNormalForce = 55f;
    /// <summary>
    /// Vertical speed set by a boost tile in OnBoostStart, well above a normal pop.
    /// </summary>
    float popBoostForce = 140f;
    /// <summary>
    /// Ground speed limits. UpdateMovement clamps x to minimumSpeed and maximumSpeed in every state
    /// except jumping and falling. Start copies maximumSpeed from the auto or manual value for the
    /// control mode.
    /// </summary>
    float minimumSpeed = 25f;
    float maximumSpeed = 60f;
    float maximumSpeed_AUTO = 50f;
    float maximumSpeed_MANUAL = 50f;
    /// <summary>
    /// Per-second speed losses: grinding on a flat tile loses 5, rolling loses 4. A landing that
    /// goes through the first branch of OnFallLand also loses frictionLandSoft once.
    /// </summary>
    float frictionGrind = 5f;
    float frictionRolling = 4f;
    float frictionAir = 1f;
    float frictionLandSoft = 1f;
    float frictionLandHard = 2f;
    /// <summary>
    /// Per-second speed change while locked to a slope: uphill loses 15 and downhill gains 20.
    /// </summary>
    float upSlopeSpeedLoss = 15f;
    float downSlopeSpeedGain = 20f;
    float forwardForce = 8f;
    string frameList = string.Empty;

    /// <summary>
    /// Amount a push adds to the current speed to set the forward boost target, for example 30
    /// becomes 42.
    /// </summary>
    float pushBoostIncrease = 12f;
    /// <summary>
    /// Constant downward speed while rolling, slamming or colliding, which keeps the skater pressed
    /// onto the tile below so CheckCollision keeps finding it.
    /// </summary>
    float constantYSuck = -25f;
    /// <summary>
    /// OnFallLand compares the landing y speed with this. Because falls are clamped at -70, only
    /// landings between -70 and -69.9 skip the first branch.
    /// </summary>
    float softLandingThreshold = -69.9f;

    /// <summary>
    /// Move type ids held in currentMoveType; MOVE_NONE (0) is declared further down and is the
    /// value before take-off.
    /// </summary>
    int MOVE_FALLING = 1;
    int MOVE_JUMPING = 2;
    int MOVE_GRINDING = 3;
    int MOVE_SLAMMING = 4;
    int MOVE_ROLLING = 5;

    /// <summary>
    /// Seconds spent in the ready state before play starts, and seconds a slam lasts before the
    /// respawn.
    /// </summary>
    float readyDelay = 1.0f;
    float slamDelay = 2.0f;

    /// <summary>
    /// Game state ids held in currentGameState; Update sends each state to its own update method.
    /// </summary>
    int GAME_STATE_READY = 2;
    int GAME_STATE_PLAYING = 3;
    int GAME_STATE_LEVEL_FINISHED = 4;
    int GAME_STATE_GAME_OVER = 5;

    /// <summary>
    /// Sprite cell shown while standing before the push-off.
    /// </summary>
    int standingStillFrame = 28;

    /// <summary>
    /// Each frame list holds sprite sheet cell numbers that are played one per frameDelay. Air
    /// tricks end on cells 16 and 17, and push-off starts on the standing cell.
    /// </summary>
    int[] pushOffFrames = { 28, 28, 29, 30, 31, 32 };
    int[] pushFrames = { 1, 2, 3, 4, 5, 6, 7, 7, 7, 8, 9 };
    int[] ollieFrames = { 11, 12, 13, 14, 14, 14, 15, 16, 17 };
    int[] kickflipFrames = { 11, 22, 23, 24, 25, 26, 27, 27, 27, 16, 17 };
    int[] nollieFrames = { 33, 34, 35, 15, 16, 17 };
    int[] nollieFlipFrames = { 34, 35, 36, 37, 38, 39, 40, 41, 16, 17 };
    int[] threeSixtyKickflipFrames = { 11, 12, 13, 44, 45, 46, 47, 48, 49, 50, 51, 52, 16, 17 };
    int[] threeSixtyOllieFrames = { 11, 12, 99, 100, 101, 102, 103, 104, 105, 106, 16, 17 };
    int[] nollieThreeSixtyFlipFrames = { 34, 35, 66, 67, 68, 69, 70, 71, 72, 73, 74, 16, 17 };
    int[] popshuvitFrames = { 11, 12, 13, 77, 78, 79, 80, 81, 82, 83, 16, 17 };
    int[] nolliePopshuvitFrames = { 33, 34, 88, 89, 90, 91, 92, 93, 94, 16, 17 };
    int[] nollieThreeSixtyOllieFrames = { 34, 35, 99, 100, 101, 102, 103, 104, 105, 106, 107, 16, 17 };

    /// <summary>
    /// Grind frame lists, played once by UpdateLinkTrick, which then holds the last cell for as
    /// long as the grind lasts.
    /// </summary>
    int[] fiveOFrames = { 110, 111, 112 };
    int[] backLipFrames = { 20, 21 };
    int[] darkSlideFrames = { 95, 96, 97 };
    int[] noseSlideFrames = { 116, 84, 85 };
    int[] boardslideFrames = { 86, 87 };
    int[] krookedGrindFrames = { 113, 114, 115 };
    int[] backSmithFrames = { 116, 117, 118 };
    int[] bluntFrames = { 110, 119, 120 };
    int[] fiftyFiftyFrames = { 43 };

    /// <summary>
    /// Landing frame lists, played once by UpdateLandTrick, which then clears the trick.
    /// </summary>
    int[] landSoftFrames = { 53 };
    int[] landHardFrames = { 53, 54, 53 };
    int[] victoryFrames = { 11, 12, 13, 55, 56, 57, 58, 59, 60, 61, 62, 63, 64, 65, 75, 76 };

    float collisionBuffer = 0.7f;

    /// <summary>
    /// Last trick picked by DoRandomTrick, so that it can avoid picking the same one twice in a
    /// row; -1 means none.
    /// </summary>
    int lastRandomTrick = -1;
    int lastRandomGrind = -1;

    // kickflip, 360 ollie, tre flip, nollie 360, nollie tre flip, popshuv, nollie popshuv, nollieflip
    int[] randomTricks = { 2, 9, 10, 14, 13, 15, 16, 6 };

    // krooks, noseblunt, back smith, 5-0, boardslide, noseslide, darkslide, back lip
    int[] randomGrinds = { 4, 7, 17, 3, 21, 22, 23, 24 };

    /// <summary>
    /// Trick ids. They index trickDescriptions (length numberOfTricks = 25) and are compared in
    /// DoTrick, the scoring code and the frame dispatch. TRICK_NONE (0) is declared further down.
    /// </summary>
    int TRICK_OLLIE = 1;
    int TRICK_KICKFLIP = 2;
    int TRICK_MANUAL = 3;
    int TRICK_KROOKED_GRIND = 4;
    int TRICK_NOLLIE = 5;
    int TRICK_NOLLIE_FLIP = 6;
    int TRICK_NOSE_BLUNT = 7;
    int TRICK_PUSH = 8;
    int TRICK_360_OLLIE = 9;
    int TRICK_360_KICKFLIP = 10;
    int TRICK_LAND_SOFT = 11;
    int TRICK_LAND_HARD = 12;
    int TRICK_NOLLIE_360_KICKFLIP = 13;
    int TRICK_NOLLIE_360_OLLIE = 14;
    int TRICK_POPSHUV = 15;
    int TRICK_NOLLIE_POPSHUV = 16;
    int TRICK_BACK_SMITH = 17;
    int TRICK_PUSH_OFF = 18;
    int TRICK_VICTORY = 19;
    int TRICK_5050 = 20;
    int TRICK_BOARDSLIDE = 21;
    int TRICK_NOSE_SLIDE = 22;
    int TRICK_DARKSLIDE = 23;
    int TRICK_BACK_LIP = 24;
    int numberOfTricks = 25;

    /// <summary>
    /// Animation frame from which each air trick may be linked into a grind in DoTrick. A grind
    /// asked for earlier in the animation is ignored. Push may be repeated from frame 7.
    /// </summary>
    int ollieComboFrame = 8;
    int kickflipComboFrame = 9;
    int nollieFlipComboFrame = 9;
    int threeSixtyKickflipComboFrame = 9;
    int threeSixtyOllieComboFrame = 9;
    int popShuvComboFrame = 9;
    int nollie360KickflipComboFrame = 9;
    int nollie360OllieComboFrame = 9;
    int nolliePopshuvComboFrame = 9;
    int pushComboFrame = 7;

    /// <summary>
    /// Push-off animation frame at which UpdateSkaterFrames drops the board and starts the roll.
    /// </summary>
    int pushOffStartFrame = 5;

    /// <summary>
    /// Index into the current frame list; TrickFinished resets it to 0.
    /// </summary>
    int currentFrame = 0;
    float frameTimer = 0;

    /// <summary>
    /// While true, UpdateMovement raises x by 45 per second until it reaches forwardBoostAmount,
    /// then clears the flag. Pushing, uphill landings and uphill grinds set it.
    /// </summary>
    bool forwardBoost = false;
    float forwardBoostAmount = 0f;

    int currentMoveType;
    int MOVE_NONE = 0;

    /// <summary>
    /// State timers measured with the clamped frame time: readyTimer runs in the ready state,
    /// slamTimer during a slam, gameOverTimer after game over.
    /// </summary>
    float readyTimer = 0;
    float slamTimer = 0f;
    float gameOverTimer = 0;
    float gameOverDelay = 3f;
    int currentGameState;

    bool showMenu = false;
    int currentTrick;
    int TRICK_NONE = 0;

    string[] trickDescriptions;

    /// <summary>
    /// Skater and camera positions captured in Start. ResetGame puts the camera back to
    /// cameraStartPos, and the midground parallax measures camera travel from it.
    /// </summary>
    Vector3 skaterStartPos;
    Vector3 cameraStartPos;

    /// <summary>
    /// True only in the editor. The CheckHit overloads then read the mouse position instead of the
    /// first touch.
    /// </summary>
    bool keysEnabled = false;

    Color guiTextColor = new Color(.3f, .3f, .3f, 1f);
    Color guiComboLandedColor = new Color(.1f, .1f, .2f, 1f);
    Color guiComboFailedColor = new Color(.9f, .2f, .2f, 1f);
    Color guiMenuTextColor = new Color(.8f, .9f, .9f, 1f);
    Color guiMenuColor = new Color(.9f, .8f, .4f, 1f);
    Color guiMenuPressedColor = new Color(.5f, .1f, .1f, 1f);

    /// <summary>
    /// Camera offset from the skater, reapplied every playing frame while not slamming, at level
    /// start and on continue.
    /// </summary>
    float mainCameraOffsetY = -5f;
    float mainCameraOffsetX = 8f;
    /// <summary>
    /// Frame times above this are replaced by 0 in Update.
    /// </summary>
    float maxDelta = 0.055f;
    /// <summary>
    /// True until DropBoardAndTakeOff. UpdateMovement does nothing while it is set, and
    /// SetStandingPose sets it again after a reset.
    /// </summary>
    bool standingStill = true;

    /// <summary>
    /// Map cells under the four corners of the skater box, filled each playing frame and used only
    /// for pickup detection.
    /// </summary>
    Vector2[] skaterCorners;
    float finishTimer = 0f;
    float finishDelay = 2f;

    bool tokenActive = false;

    /// <summary>
    /// Set while a slope lock was active last frame. UpdateMovement uses them to zero y once on
    /// leaving an uphill slope, so the skater does not carry uphill speed into a launch.
    /// </summary>
    bool prevUpSlopeLock;
    bool prevDownSlopeLock;
    float mainCamStartX;
    float mainCamStartY;
    float mainCamEndX;
    float mainCamEndY;
    float mainCamFractionX;
    float mainCamFractionY;
    float newLayerXPos;
    float newLayerYPos;

    /// <summary>
    /// Level size in tiles that the parallax maps camera travel onto. Both fractions divide by
    /// tileWidth, including the vertical one.
    /// </summary>
    int maxTilesWide = 150;
    int maxTilesHigh = 25;
    /// <summary>
    /// Parallax range of the midground layer relative to the camera (x from 8 to -18, y from -8.5
    /// to 20), clamped to x between -15 and 5 and y between -17 and 15.
    /// </summary>
    float midLayerStartX = 8f;
    float midLayerEndX = -18f;
    float midLayerStartY = -8.5f;
    float midLayerEndY = 20f;
    float midLayerYUpperBounds = -17f;
    float midLayerYLowerBounds = 15f;
    float midLayerXUpperBounds = 5f;
    float midLayerXLowerBounds = -15f;

    /// <summary>
    /// Map cell value to Tile lookup built in Start. A null entry means the value has no collision
    /// tile.
    /// </summary>
    Tile[] tileMappings;
    /// <summary>
    /// Local position of the joystick knob at rest, captured after the knob sprite is placed in
    /// CreateGeneratedSprites.
    /// </summary>
    Vector3 joystickKnobCenter;

    /// <summary>
    /// Menu item ids: a press stores one in menuItemPressed, and UpdateIngameMenu acts on it after
    /// menuPressedDelay.
    /// </summary>
    int MENU_ITEM_RESUME = 1;
    int MENU_ITEM_NEW_GAME = 2;
    int MENU_ITEM_MAIN_MENU = 3;
    int MENU_ITEM_CONTINUE_YES = 4;
    int MENU_ITEM_CONTINUE_NO = 5;

    /// <summary>
    /// Set in Start when a saved checkpoint is used. The first Update then removes checkpoints at
    /// or behind that position, after LoadMap has filled the checkpoint list.
    /// </summary>
    bool resumingGame = false;

    int MENU_INGAME = 1;
    int MENU_CONTINUE_INGAME = 2;
    int MENU_ITEM_NONE = 0;
    int MENU_NONE = 0;
    int menuItemPressed;
    /// <summary>
    /// Time since a menu item was pressed. The action waits 0.25 seconds so the pressed colour is
    /// visible first.
    /// </summary>
    float menuPressedTimer;
    int currentMenuMode;
    int reachCount;

    float menuPressedDelay = .25f;
    TextMesh ingameMenuResumeGameMesh;
    TextMesh ingameMenuNewGameMesh;
    TextMesh ingameMenuMainMenuMesh;
    Vector3 mainCamInitPosition;
    /// <summary>
    /// Parallel lists of collected pickup transforms and their map cells, in the same order.
    /// ResetTokens walks both by index to undo collections after a slam.
    /// </summary>
    ArrayList hiddenTokens = new ArrayList();
    ArrayList hiddenTokenMapCoords = new ArrayList();
    bool gameStarted = false;
    float currentDelta;
    /// <summary>
    /// Grace period after leaving the ground or starting a jump during which a flip trick is still
    /// accepted, once.
    /// </summary>
    float trickTimeBuffer = 0.1f;
    /// <summary>
    /// Times of the last fall start and jump. They start far in the past so the grace window is
    /// closed at level start.
    /// </summary>
    float lastFallTime = -9999f;
    float lastJumpTime = -9999f;
    /// <summary>
    /// Allows the grace-period trick once. CanDoFirstLevelTrick consumes it, and landing, grinding
    /// or leaving a jump tile set it again.
    /// </summary>
    bool trickBufferAllowed = true;
    int modCount = 0;

    #region JOYSTICK
    int JOY_NORTH = 1;
    int JOY_NORTH_EAST = 2;
    int JOY_EAST = 3;
    int JOY_SOUTH_EAST = 4;
    int JOY_SOUTH = 5;
    int JOY_SOUTH_WEST = 6;
    int JOY_WEST = 7;
    int JOY_NORTH_WEST = 8;
    int JOY_CENTER = 0;

    /// <summary>
    /// Knob travel for joystick feedback: 2.5 units straight, plus 0.5 more horizontally. Diagonals
    /// scale it by 0.6, or by 0.8 horizontally for the lower diagonals.
    /// </summary>
    float joystickMoveDist = 2.5f;
    float joystickMoveDistHorizOffset = 0.5f;
    float joystickDelay = .5f;
    float diagonalRatio = .6f;
    float lowerHalfDiagonalRatio = .8f;
    #endregion

    int currentJoyPosition;
    float joystickTimer;
    bool movedJoy;
    /// <summary>
    /// Swipe tracking: one swipe at a time, started by a touch on the right half of the screen and
    /// abandoned after swipeTimeout seconds.
    /// </summary>
    bool startedSwipe;
    double timeSinceSwipeStart;
    float pushButtonDownTimer;
    float trickButtonDownTimer;
    bool pushButtonDown;
    bool trickButtonDown;
    int cancelCount;
    bool trickButtonPressedEarly;
    int debugACount;
    float currentTrickScore;

    Tile prevTile;
    int prevTrick;
    float lastTrickTime;
    int[] prevTrickFrames;
    int contactFrameNumber;
    bool boosting;
    bool boostingCombo;
    float timeSinceCarHorn;
    bool debugOnce;
    bool downSlopeLock;
    bool upSlopeLock;
    Tile currTile;
    bool collide;

    int currentTouchID = -1;
    Vector2 startSwipePos = new Vector2(0, 0);
    /// <summary>
    /// Minimum movement in pixels before a swipe picks a trick; swipeTimeout cancels swipes older
    /// than 1 second; buttonDownDelay is how long a pressed button image stays down.
    /// </summary>
    float minSwipeDistance = 7f;
    double swipeTimeout = 1.0f;
    float buttonDownDelay = .45f;
    /// <summary>
    /// Finger ids owning the push, trick and swipe inputs; -1 means none.
    /// </summary>
    int pushButtonTouchID = -1;
    int trickButtonTouchID = -1;
    int swipeButtonTouchID = -1;

    /// <summary>
    /// Flat score for any auto mode trick; the 50-50 gets a quarter of it.
    /// </summary>
    float autoModeTrickScore = 100f;
    /// <summary>
    /// Reused buffer for the ten nearby cells checked by IsInRangeOfGrindableTile, so the check
    /// allocates nothing.
    /// </summary>
    Tile[] rangeTiles = new Tile[10];

    /// <summary>
    /// Pixel rectangles in the 512x512 GUI atlas, as {left, top, right, bottom}. CreateQuadMesh
    /// divides them by the atlas size and flips them vertically into UVs.
    /// </summary>
    float[] guiTokenCoords = { 2, 2, 68, 68 };
    float[] guiSkullCoords = { 71, 2, 128, 68 };
    float[] guiButtonPushUpCoords = { 1, 74, 146, 158 };
    float[] guiButtonPushDownCoords = { 147, 74, 292, 158 };
    float[] guiButtonTrickUpCoords = { 1, 164, 146, 248 };
    float[] guiButtonTrickDownCoords = { 147, 164, 292, 248 };
    float[] guiJoystickKnobCoords = { 418, 2, 509, 80 };
    float[] guiJoystickRingCoords = { 319, 90, 491, 237 };
    float[] guiScoreStarCoords = { 5, 253, 260, 508 };
	float[] guiPauseCoordsLight = { 402, 273, 497, 368 };
	float[] guiPauseCoordsDark = { 305, 273, 400, 368 };
    float[] guiBailedCoords = { 273, 402, 506, 507 };
    float[] guiRaceHourglass = { 133, 1, 175, 67 };
    float[] guiScoreStarCoords1 = { 5, 253, 90, 338 };
    float[] guiScoreStarCoords2 = { 90, 253, 175, 338 };
    float[] guiScoreStarCoords3 = { 175, 253, 260, 338 };
    float[] guiScoreStarCoords4 = { 5, 338, 90, 423 };
    float[] guiScoreStarCoords5 = { 90, 338, 175, 423 };
    float[] guiScoreStarCoords6 = { 175, 338, 260, 423 };
    float[] guiScoreStarCoords7 = { 5, 423, 90, 508 };
    float[] guiScoreStarCoords8 = { 90, 423, 175, 508 };
    float[] guiScoreStarCoords9 = { 175, 423, 260, 508 };

    /// <summary>
    /// Smallest forward speed a boost leaves the skater with.
    /// </summary>
    float popBoostMinXForce = 45f;
    /// <summary>
    /// Width and height of one sprite sheet cell as a fraction of the texture; framesAcross is the
    /// number of cells per row.
    /// </summary>
    float frameFraction = 0.08984375f;
    int framesAcross = 11;
    /// <summary>
    /// Seconds that must pass between car horn sounds on vehicle grinds.
    /// </summary>
    float carHornDelay = 5f;

    Color buttonPressedColor = new Color(.6f, .6f, .6f, 1f);
    Color gameOfSkateRedColor = new Color(1.9f, .5f, .4f, 1f);
    Color gameOfSkateBlueColor = new Color(.4f, .8f, 1.9f, 1f);

    /// <summary>
    /// Reference point from which CreateGeneratedSprites places each generated sprite before moving
    /// it to a screen corner.
    /// </summary>
    float centerX = -16.75f;
    float centerY = -10.25f;


    Transform GUI_skullTransform;
    Transform GUI_tokenTransform;
    Transform GUI_buttonPushUpTransform;
    Transform GUI_buttonPushDownTransform;
    Transform GUI_buttonTrickUpTransform;
    Transform GUI_buttonTrickDownTransform;
    Transform GUI_joystickRingTransform;
    Transform GUI_joystickKnobTransform;
    Transform GUI_pauseTransform;
    Transform GUI_bailedTransform;
    Transform GUI_star1;
    Transform GUI_star2;
    Transform GUI_star3;
    Transform GUI_star4;
    Transform GUI_star5;
    Transform GUI_star6;
    Transform GUI_star7;
    Transform GUI_star8;
    Transform GUI_star9;
    public Transform GUI_hourglassTransform;

    public Transform GUI_tokens3DText;
    public Transform GUI_lives3DText;
    public Transform GUI_score3DText;
    public Transform GUI_tricks3DText;
    public Transform GUI_levelInfo;
    public Transform GUI_levelInfoShadow;
    public Transform GUI_levelInfoSmaller;
    public Transform GUI_levelInfoSmallerShadow;
    TextMesh tokensTextMesh;
    TextMesh livesTextMesh;
    TextMesh scoreTextMesh;
    TextMesh tricksTextMesh;
    TextMesh levelInfoText;
    TextMesh levelInfoShadowText;
    TextMesh levelInfoSmallerText;
    TextMesh levelInfoSmallerShadowText;

    public Material inGameGuiAtlasMaterial;
    public Transform inGameGuiParent;
    Vector3 inGameGuiParentStartPosition;

    /// <summary>
    /// Subscribes to the ad manager's banner-loaded event outside the editor. OnDisable removes the
    /// same handler, so the static event does not keep calling into a disabled object.
    /// </summary>
    void OnEnable()
    {
        if(!Application.isEditor)
        {
            MobclixAndroidManager.adDidLoadEvent += adDidLoadEvent;
        }
    }

    void OnDisable()
    {
        if(!Application.isEditor)
        {
            MobclixAndroidManager.adDidLoadEvent -= adDidLoadEvent;
        }    
    }


    /// <summary>
    /// Hides any banner as soon as one loads, so no ad stays on screen during play.
    /// </summary>
    void adDidLoadEvent()
    {
        if(!Application.isEditor)
        {
            HideMobclixBanner();
        }
    }

    private void HideMobclixBanner()
    {
        if(!Application.isEditor)
        {
            MobclixAndroid.hideBanner(true);
        }
    }

    /// <summary>
    /// Start runs before any Update. It resolves text meshes, applies mode settings, loads saved
    /// progress, places the skater, builds the tile table and sprites and sets the control
    /// visibility. The map itself is loaded on the first Update.
    /// </summary>
    void Start()
    {
        HideMobclixBanner();
        ingameMenuResumeGameMesh = (TextMesh)ingameMenuResumeGame.GetComponent(typeof(TextMesh));
        ingameMenuNewGameMesh = (TextMesh)ingameMenuNewGame.GetComponent(typeof(TextMesh));
        ingameMenuMainMenuMesh = (TextMesh)ingameMenuMainMenu.GetComponent(typeof(TextMesh));
        GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_BOTTOM_RIGHT, 3.5f, 3.5f, loadingIcon, mainCameraActualCamera);

        // Mega pop mode raises all three take-off speeds before any jump can read them.
        if (GlobalSettings.megaPopMode)
        {
            popGrindForce = 60f;
            popManualForce = 60f;
            popNormalForce = 76f;
        }
        if (GlobalSettings.fasterMode)
        {
            maximumSpeed_AUTO = 80f;
            maximumSpeed_MANUAL = 80f;
        }
        // Game of skate always uses sheet 0 and tells players apart by material tint; other modes
        // load the sheet for the chosen skater number.
        if (GlobalSettings.gameOfSkateMode)
        {
            theSkater.renderer.material.mainTexture = (Texture)Resources.Load("SkaterFrames/SkaterFrames_"+0, typeof(Texture));
        }
        else
        {
            theSkater.renderer.material.mainTexture = (Texture)Resources.Load("SkaterFrames/SkaterFrames_" + GlobalSettings.currentSkaterNumber, typeof(Texture));
        }

        levelInfoText = (TextMesh)GUI_levelInfo.GetComponent(typeof(TextMesh));
        levelInfoShadowText = (TextMesh)GUI_levelInfoShadow.GetComponent(typeof(TextMesh));
        levelInfoSmallerText = (TextMesh)GUI_levelInfoSmaller.GetComponent(typeof(TextMesh));
        levelInfoSmallerShadowText = (TextMesh)GUI_levelInfoSmallerShadow.GetComponent(typeof(TextMesh));

        tricksTextMesh = (TextMesh)GUI_tricks3DText.GetComponent(typeof(TextMesh));
        tokensTextMesh = (TextMesh)GUI_tokens3DText.GetComponent(typeof(TextMesh));
        scoreTextMesh = (TextMesh)GUI_score3DText.GetComponent(typeof(TextMesh));
        livesTextMesh = (TextMesh)GUI_lives3DText.GetComponent(typeof(TextMesh));
        inGameGuiParentStartPosition = inGameGuiParent.localPosition;

        // Clears the last-play results so that only this play can set them, in OnReachedFinish.
        GlobalSettings.lastLevelOnlyScore = 0;
        GlobalSettings.lastPlayGotScoreAchievement = false;
        GlobalSettings.lastPlayGotTokensAchievement = false;
        GlobalSettings.lastPlayGotLivesAchievement = false;
        HideIngameMenu();

        // Saved data must load before the code below reads the token count, checkpoint and lives.
        if (GlobalSettings.levelSelectMode)
        {
            GlobalSettings.LoadLevelSelectUserData();
        }
        else
        {
            GlobalSettings.LoadUserData();
        }

        // Game of skate and level select replace the global auto mode flag with their own setting,
        // so every later autoMode check follows the mode being played.
        if (GlobalSettings.gameOfSkateMode)
        {
            GlobalSettings.autoMode = GlobalSettings.gameOfSkateAutoMode;
            if (GlobalSettings.isBlueSkater)
            {
                theSkater.renderer.material.color = gameOfSkateBlueColor;
            }
            else
            {
                theSkater.renderer.material.color = gameOfSkateRedColor;
            }

            HideGUIPart(GUI_lives3DText);
            ShowGUIPart(GUI_score3DText);
            HideGUIPart(GUI_tokens3DText);
        }
        else if (GlobalSettings.levelSelectMode)
        {
            GlobalSettings.autoMode = GlobalSettings.levelSelectAutoMode;
        }
        // Scales each clip's current volume once. Calling it again would scale the volumes a
        // second time.
        SetAllSoundVolumes();

        HideGUIPart(loadingIcon);
        skaterCorners = new Vector2[4];

        if (GlobalSettings.levelSelectMode)
        {
            tokensTextMesh.text = string.Empty + GlobalSettings.levelSelectTokensCollectedLevel + "/5";

        }
        else
        {
            tokensTextMesh.text = string.Empty + GlobalSettings.tokensCollectedLevel + "/5";
        }

        // Puts the skater at the default start. A saved checkpoint below then overrides it.
        ResetSkaterPosition();

        if (GlobalSettings.gameOfSkateMode)
        {
            //skate mode
        }
        else if (GlobalSettings.levelSelectMode)
        {
            // A checkpoint x of 0 means none is saved: the start position is recorded as the
            // checkpoint so a slam before any checkpoint respawns here. Otherwise the skater moves
            // to the saved checkpoint and play resumes there.
            if (GlobalSettings.levelSelectCurrentCheckpointXPos != 0f)
            {
                SetSkaterPositionAtLastCheckpoint();
                resumingGame = true;
            }
            else
            {
                GlobalSettings.levelSelectCurrentCheckpointXPos = theSkater.position.x;
                GlobalSettings.levelSelectCurrentCheckpointYPos = theSkater.position.y;
            }
        }
        else
        {
            if (GlobalSettings.currentCheckpointXPos != 0f)
            {
                SetSkaterPositionAtLastCheckpoint();
                resumingGame = true;
            }
            else
            {
                GlobalSettings.currentCheckpointXPos = theSkater.position.x;
                GlobalSettings.currentCheckpointYPos = theSkater.position.y;
            }
        }

        ingameMenuResumeGame.renderer.material.color = guiMenuColor;
        ingameMenuMainMenu.renderer.material.color = guiMenuColor;
        ingameMenuNewGame.renderer.material.color = guiMenuColor;
        ingameMenuContinueGame.renderer.material.color = guiMenuTextColor;
        ingameMenuContinueYes.renderer.material.color = guiMenuColor;
        ingameMenuContinueNo.renderer.material.color = guiMenuColor;

        GUI_lives3DText.renderer.material.color = guiComboLandedColor;
        GUI_tricks3DText.renderer.material.color = guiTextColor;
        GUI_score3DText.renderer.material.color = guiComboLandedColor;
        guiTimer.material.color = guiComboLandedColor;
        GUI_tokens3DText.renderer.material.color = guiComboLandedColor;

        tricksTextMesh.text = string.Empty;
        GUI_levelInfo.renderer.material.color = Color.white;
        GUI_levelInfoShadow.renderer.material.color = Color.black;

        UpdateTimer();

        // Display names indexed by trick id. Push, push-off, landing and victory have none, and
        // they never reach the combo display because DoTrick and AddTrickToCombo keep them out of
        // the combo list.
        trickDescriptions = new string[numberOfTricks];
        trickDescriptions[TRICK_OLLIE] = "Ollie";
        trickDescriptions[TRICK_KICKFLIP] = "Kickflip";
        trickDescriptions[TRICK_MANUAL] = "5-0 Grind";
        trickDescriptions[TRICK_KROOKED_GRIND] = "Krooks";
        trickDescriptions[TRICK_NOLLIE] = "Nollie";
        trickDescriptions[TRICK_NOLLIE_FLIP] = "Nollieflip";
        trickDescriptions[TRICK_NOLLIE_POPSHUV] = "Nollie Popshuv";
        trickDescriptions[TRICK_NOLLIE_360_KICKFLIP] = "Nollie Tre Flip";
        trickDescriptions[TRICK_NOLLIE_360_OLLIE] = "Nollie 360";
        trickDescriptions[TRICK_NOSE_BLUNT] = "Noseblunt";
        trickDescriptions[TRICK_BACK_LIP] = "Back Lip";
        trickDescriptions[TRICK_NOSE_SLIDE] = "Noseslide";
        trickDescriptions[TRICK_DARKSLIDE] = "Darkslide";
        trickDescriptions[TRICK_BOARDSLIDE] = "Boardslide";
        trickDescriptions[TRICK_360_OLLIE] = "360 Ollie";
        trickDescriptions[TRICK_360_KICKFLIP] = "Tre Flip";
        trickDescriptions[TRICK_BACK_SMITH] = "Back Smith";
        trickDescriptions[TRICK_POPSHUV] = "Popshuvit";
        trickDescriptions[TRICK_5050] = "50-50 Grind";

        soundAir.audio.pitch = 1.8f;
        keysEnabled = false;

        // The editor enables mouse hit testing in CheckHit and the keyboard controls in
        // UpdateControls.
        if (Application.isEditor)
            keysEnabled = true;

        moveVector.x = 0;
        moveVector.y = 0;
        moveVector.z = 0;
        // skaterFrames must be taken after the texture is set above, so SetSkaterFrame moves the
        // UVs of that material.
        skaterFrames = theSkater.renderer.material;
        skaterStartPos = theSkater.position;
        cameraStartPos = mainCamera.position;

        #region TILE SETUP
        // Map cell value to Tile object. Values sharing one instance behave alike, for example 2,
        // 5, 15, 22 and 45 all use tile2. Values 27 to 31 are caught as slam cells in
        // GetTileAtIndex before this table is read, and collected pickups become negative and read
        // as empty.
        tileMappings = new Tile[numberOfTiles];
        tileMappings[0] = null;
        tileMappings[1] = tile1;
        tileMappings[2] = tile2;
        tileMappings[3] = tile3;
        tileMappings[4] = tile4;
        tileMappings[5] = tile2;
        tileMappings[6] = tile6;
        tileMappings[7] = tile7;
        tileMappings[8] = tile8;
        tileMappings[9] = tile9;
        tileMappings[10] = tile10;
        tileMappings[11] = tile11;
        tileMappings[12] = tile10;
        tileMappings[13] = tile6;
        tileMappings[14] = null;
        tileMappings[15] = tile2;
        tileMappings[16] = tile16;
        tileMappings[17] = tile17;
        tileMappings[18] = tile18;
        tileMappings[19] = tile19;
        tileMappings[20] = tile20;
        tileMappings[21] = tile21;
        tileMappings[22] = tile2;
        tileMappings[23] = tile23;
        tileMappings[24] = tile24;
        tileMappings[25] = tile25;
        tileMappings[26] = tile26;
        tileMappings[27] = null;
        tileMappings[28] = null;
        tileMappings[29] = null;
        tileMappings[30] = null;
        tileMappings[31] = null;
        tileMappings[32] = tile32;
        tileMappings[33] = tile33;
        tileMappings[34] = tile34;
        tileMappings[35] = tile35;
        tileMappings[36] = tile36;
        tileMappings[37] = tile37;
        tileMappings[38] = tile38;
        tileMappings[39] = tile39;
        tileMappings[40] = tile40;
        tileMappings[41] = tile41;
        tileMappings[42] = null;
        tileMappings[43] = null;
        tileMappings[44] = tile44;
        tileMappings[45] = tile2;
        tileMappings[46] = tile46;
        tileMappings[47] = tile47;
        tileMappings[48] = tile48;
        tileMappings[49] = tile49;
        tileMappings[50] = tile50;
        tileMappings[51] = tile51;
        tileMappings[52] = tile52;
        tileMappings[53] = tile53;
        tileMappings[54] = tile54;
        tileMappings[55] = tile55;
        tileMappings[56] = tile56;
        tileMappings[57] = tile57;
        tileMappings[58] = null;
        tileMappings[59] = tile59;
        tileMappings[60] = tile3;
        tileMappings[61] = tile61;
        tileMappings[62] = tile62;
        tileMappings[63] = null;
        tileMappings[64] = null;
        tileMappings[65] = null;
        tileMappings[66] = null;
        tileMappings[67] = tile67;
        tileMappings[68] = tile67;
        tileMappings[69] = tile67;
        tileMappings[70] = tile70;
        tileMappings[71] = tile71;
        tileMappings[72] = tile72;
        tileMappings[73] = tile72;
        tileMappings[74] = tile74;
        #endregion

        // Puts the skater in the standing pose with push-off as the current trick, ready for the
        // first play frame.
        SetStandingPose();

        // Builds the buttons, joystick, stars and pause sprites, so the show and hide calls that
        // follow have transforms to act on.
        CreateGeneratedSprites();
        HideGUIPart(GUI_buttonPushDownTransform);
        UpdateCurrentScore();
        // Auto mode shows the trick button and hides the joystick; manual mode does the opposite.
        // When controls are turned off, every control sprite is hidden afterwards.
        if (GlobalSettings.autoMode)
        {
            if (GlobalSettings.showControls)
            {
                HideGUIPart(GUI_joystickRingTransform);
                HideGUIPart(GUI_joystickKnobTransform);
                ShowGUIPart(GUI_buttonTrickUpTransform);
                HideGUIPart(GUI_buttonTrickDownTransform);
            } 
            maximumSpeed = maximumSpeed_AUTO;
        }
        else
        {
            if (GlobalSettings.showControls)
            {
                ShowGUIPart(GUI_joystickRingTransform);
                ShowGUIPart(GUI_joystickKnobTransform);
                HideGUIPart(GUI_buttonTrickUpTransform);
                HideGUIPart(GUI_buttonTrickDownTransform);
            }
            maximumSpeed = maximumSpeed_MANUAL;
        }

        if (!GlobalSettings.showControls)
        {
            HideGUIPart(GUI_joystickRingTransform);
            HideGUIPart(GUI_joystickKnobTransform);
            HideGUIPart(GUI_buttonTrickUpTransform);
            HideGUIPart(GUI_buttonTrickDownTransform);
            HideGUIPart(GUI_buttonPushUpTransform);
            HideGUIPart(GUI_buttonPushDownTransform);
        }

        if(GlobalSettings.levelSelectMode)
        {
            livesTextMesh.text = string.Empty + GlobalSettings.levelSelectNumberOfLives;
        } 
        else
        {
            livesTextMesh.text = string.Empty + GlobalSettings.numberOfLives;
        }
    }

    /// <summary>
    /// Places the skater at the default start and the camera at its offset. Narrow screens (aspect
    /// below 0.55) start 2 units further right and enlarge the midground layer by 7 percent. The
    /// call is made only from Start, so the scale is applied once.
    /// </summary>
    void ResetSkaterPosition()
    {
        if(GlobalSettings.GetAspectRatio() < .55f) {
            theSkater.position = new Vector3(26f, -5f - Tile.collisionBuffer, theSkater.position.z);
            midgroundLayer.localScale = new Vector3(midgroundLayer.localScale.x * 1.07f, midgroundLayer.localScale.y * 1.07f, midgroundLayer.localScale.z);
        } else {
            theSkater.position = new Vector3(24f, -5f - Tile.collisionBuffer, theSkater.position.z);
        }
        mainCamera.position = new Vector3(theSkater.position.x + mainCameraOffsetX, theSkater.position.y + mainCameraOffsetY, mainCamera.position.z);
        mainCamInitPosition = mainCamera.position;
        inGameGuiParent.position = new Vector3(mainCamera.position.x, mainCamera.position.y, inGameGuiParent.position.z);
    }

    /// <summary>
    /// Hides a sprite by moving it 9999999 units back on z, out of the camera's view. The check
    /// against -999999 makes repeated hides harmless: z = -1 becomes -10000000 once and then stays
    /// there. A null transform is ignored.
    /// </summary>
    void HideGUIPart(Transform targetTransform)
    {
        if(targetTransform == null) {
            return;
        }
        if(targetTransform.position.z > -999999f) {
		    targetTransform.position = new Vector3(targetTransform.position.x, targetTransform.position.y, targetTransform.position.z - 9999999f);
        }
	}
    /// <summary>
    /// Undoes HideGUIPart by moving z forward by the same amount, and only when the part is
    /// currently hidden, so a shown part never moves forward twice.
    /// </summary>
    void ShowGUIPart(Transform targetTransform)
    {
        if(targetTransform == null) {
            return;
        }
        if(targetTransform.position.z < -999999f) {
            targetTransform.position = new Vector3(targetTransform.position.x, targetTransform.position.y, targetTransform.position.z + 9999999f);
        }
    }
    
	void DebugAngleCode()
	{
		//find angle between two points...
		string returnString = string.Empty;
		Vector2 clickB = new Vector2(300, 200);
		Vector2 clickA = new Vector2(320, 260);

		Vector3 fromVector3 = new Vector3(1, 0, 0);
		Vector3 toVector3 = new Vector3(clickA.x - clickB.x, clickA.y - clickB.y, 0);

		float angle = Vector3.Angle(fromVector3, toVector3);
	}

    /// <summary>
    /// Runs once per frame. The order matters: menu, pause, first-run setup, then the state checks,
    /// and only then controls, physics, collision, pickups, animation, checkpoints and camera.
    /// </summary>
    void Update()
    {
        // Caps the physics step at 0.04 seconds, so a 100 ms frame moves the skater as if 40 ms
        // had passed and cannot jump through a tile. The horn timer below uses the real frame
        // time.
        currentDelta = Time.deltaTime;
        timeSinceCarHorn += Time.deltaTime;

        if (currentDelta > .04)
            currentDelta = .04f;

        // An open menu freezes the game: nothing below runs until the menu closes.
        if (showMenu)
        {
            UpdateIngameMenu();
            return;
        }

        // A touch on the pause sprite opens the menu. The pause sprite has a MeshCollider, which
        // CheckHit's raycast needs.
        if (Input.touchCount > 0 && CheckHit(GUI_pauseTransform))
        {
            ShowIngameMenu();
            return;
        }

        // The map is loaded here, on the first frame, instead of in Start. The tile size must be
        // read after LoadMap, and the checkpoint removal for a resumed game must wait until
        // LoadMap has filled the checkpoint list.
        if (firstRun)
        {
            levelSetupScript.LoadMap();
            tileWidth = levelSetupScript.tileWidth;
            tileHeight = levelSetupScript.tileHeight;

            firstRun = false;
            mainCamera.position = new Vector3(theSkater.position.x + mainCameraOffsetX, theSkater.position.y + mainCameraOffsetY, mainCamera.position.z);
            UpdateMidgroundLayerPosition();

            if (resumingGame)
            {
                DeleteAllPriorCheckpointsInclusive();
                resumingGame = false;
            }

            OnStartReady();
        }


        if (currentDelta > maxDelta)
            currentDelta = 0f;

        // Finished and ready states run only their own update and return. Game over falls through,
        // so the slam keeps running while the game over text is up.
        if(currentGameState == GAME_STATE_LEVEL_FINISHED)
        {
            UpdateFinish();
            return;
        }

        if (currentGameState == GAME_STATE_READY)
        {
            UpdateReady();
            return;
        }

        if (currentGameState == GAME_STATE_GAME_OVER)
        {
            UpdateGameOver();
        }

        // The first playing frame starts the push-off. SetStandingPose has already made push-off
        // the current trick, so this call leaves it as it is.
        if (!gameStarted)
        {
            DoTrick(TRICK_PUSH_OFF);
            gameStarted = true;
        }
        // Removes the slope offset that was added for drawing at the end of the last frame, so
        // physics and collision below work on the real position. It is added back near the end of
        // this method.
        theSkater.position = new Vector3(theSkater.position.x, theSkater.position.y - skaterSlopeYOffset, theSkater.position.z);

        if (gameStarted)
        {

            UpdateControls();
            UpdateMovement();

            // Going past the right edge of the map ends the level, unless the skater is slamming.
            if (GetCurrentTileIndex().x >= levelSetupScript.levelMap.GetLength(1) ||
                GetCurrentTileIndex().y >= levelSetupScript.levelMap.GetLength(0))
            {
                if (GetCurrentTileIndex().x >= levelSetupScript.levelMap.GetLength(1))
                {
                    if (currentMoveType != MOVE_SLAMMING)
                    {
                        OnReachedFinish();
                        return;
                    }
                }
            }

            currTile = FindCurrentTile();

            // Maps the four corners of the skater box to map cells. Any corner on a pickup cell
            // collects it, except during a slam.
            skaterCorners[0] = GetTileIndexByCoords(theSkater.position.x - GlobalSettings.skaterWidth / 2f, theSkater.position.y + GlobalSettings.skaterHeight / 2f);
            skaterCorners[1] = GetTileIndexByCoords(theSkater.position.x + GlobalSettings.skaterWidth / 2f, theSkater.position.y + GlobalSettings.skaterHeight / 2f);
            skaterCorners[2] = GetTileIndexByCoords(theSkater.position.x + GlobalSettings.skaterWidth / 2f, theSkater.position.y - GlobalSettings.skaterHeight / 2f);
            skaterCorners[3] = GetTileIndexByCoords(theSkater.position.x - GlobalSettings.skaterWidth / 2f, theSkater.position.y - GlobalSettings.skaterHeight / 2f);

            for (int i = 0; i < 4; i++)
            {
                if (skaterCorners[i].x < levelSetupScript.levelMap.GetLength(1) &&
                   skaterCorners[i].y < levelSetupScript.levelMap.GetLength(0) &&
                   skaterCorners[i].x >= 0 && skaterCorners[i].y >= 0)
                {
                    int tempIndex = levelSetupScript.levelMap[(int)skaterCorners[i].y, (int)skaterCorners[i].x];
                    if (tempIndex >= TOKEN_LIFE_INDEX && tempIndex <= TOKEN_5X_INDEX &&
                        currentMoveType != MOVE_SLAMMING)
                    {
                        TriggerTokenHit((int)skaterCorners[i].x, (int)skaterCorners[i].y);
                    }
                }
            }

            // Without a tile under the skater, rolling or grinding turns into a fall, and the
            // rotation eases back to level.
            if (currTile != null)
            {
                TestCollision(currTile);
                UpdateRotation(currTile);
            }
            else
            {
                if (currentMoveType == MOVE_ROLLING || currentMoveType == MOVE_GRINDING)
                    OnFallStart();

                UpdateRotation(0f, 0);
            }

            if (currentMoveType == MOVE_SLAMMING)
                UpdateSlam();

            UpdateSkaterFrames();

            UpdateTrickDisplay();
            UpdateTimer();

            // A finish point counts only while rolling, so a skater who crosses it in the air or
            // on a grind finishes after landing.
            if (currentMoveType != MOVE_SLAMMING && CheckReachedFinish() && 
                currentGameState != GAME_STATE_LEVEL_FINISHED && currentMoveType != MOVE_SLAMMING && currentMoveType == MOVE_ROLLING)
            {
                OnReachedFinish();
                return;
            }

            if (currentMoveType != MOVE_SLAMMING)
                CheckReachedCheckpoint();

            // The camera and GUI follow the skater except during a slam, so the camera holds still
            // while the slam plays and the GUI stays with the camera.
            if (currentMoveType != MOVE_SLAMMING)
            {
                mainCamera.position = new Vector3(theSkater.position.x + mainCameraOffsetX, theSkater.position.y + mainCameraOffsetY, mainCamera.position.z);
                inGameGuiParent.position = new Vector3(mainCamera.position.x, mainCamera.position.y, inGameGuiParent.position.z);
                UpdateMidgroundLayerPosition();
            }

            // Raises the drawn position by the slope offset that UpdateRotation worked out for the
            // current tilt.
            theSkater.position = new Vector3(theSkater.position.x, theSkater.position.y + skaterSlopeYOffset, theSkater.position.z);
            if (GlobalSettings.soundEnabled && currentGameState != GAME_STATE_LEVEL_FINISHED)
                CheckForSoundDropouts();

            // Kept for CheckForJumpTile, which compares this frame's tile with the last one.
            prevTile = currTile;
        }
    }

    /// <summary>
    /// Plays the victory animation until its index passes the end of the list, then waits
    /// finishDelay (2 seconds) before loading the next scene. The length check runs before
    /// UpdatePushTrick could wrap the animation back to frame 0.
    /// </summary>
    void UpdateFinish()
    {
        if(currentFrame >= victoryFrames.Length)
        {
            finishTimer += currentDelta;
            if (finishTimer > finishDelay)
            {
                finishTimer = 0;
                MoveNextLevel();
            }
        }
        else
        {
            UpdateSkaterFrames();
        }
    }

    /// <summary>
    /// Counts the ready delay on the clamped frame time. When it passes, play begins and the level
    /// title is hidden.
    /// </summary>
    void UpdateReady()
    {
        readyTimer += currentDelta;
        if (readyTimer > readyDelay)
        {
            readyTimer = 0f;
            currentGameState = GAME_STATE_PLAYING;

            HideGUIPart(GUI_levelInfo);
            HideGUIPart(GUI_levelInfoShadow);
        }
    }

    /// <summary>
    /// Enters the ready state and shows a title for the mode: the round and player name in game of
    /// skate, otherwise the location and level number. UpdateReady hides the title again.
    /// </summary>
    void OnStartReady()
    {
        currentGameState = GAME_STATE_READY;
        if (GlobalSettings.gameOfSkateMode)
        {
            if (GlobalSettings.isBlueSkater)
            {
                SetGuiLevelInfoText("ROUND: " + GlobalSettings.skateLevelNumber + "\n" +
                GlobalSettings.skatePlayer1Name);
            }
            else
            {
                SetGuiLevelInfoText("ROUND: " + GlobalSettings.skateLevelNumber + "\n" +
                GlobalSettings.skatePlayer2Name);
            }
        }
        else if (GlobalSettings.levelSelectMode)
        {
            SetGuiLevelInfoText(GlobalSettings.levelSelectCurrentLocationText + "\n LEVEL:" + GlobalSettings.levelSelectCurrentLevelNumber);
        }
        else
        {
            SetGuiLevelInfoText(GlobalSettings.currentLocationText + "\n LEVEL:" + GlobalSettings.currentLevelNumber);
        }

		ShowGUIPart(GUI_levelInfo);
        ShowGUIPart(GUI_levelInfoShadow);

        readyTimer = 0f;
    }

    /// <summary>
    /// Every path loads scene index 3; game of skate saves its match data first.
    /// </summary>
    void MoveNextLevel()
    {
        if (GlobalSettings.gameOfSkateMode)
        {

            GlobalSettings.SaveGameOfSkateData();
            Application.LoadLevel(3);
        }
        Application.LoadLevel(3);
    }

    /// <summary>
    /// Ends a game of skate turn. OnFallLand calls it on every landing in that mode, so a single
    /// landed trick ends the turn. It resets controls, saves, plays the victory animation and shows
    /// the player's score.
    /// </summary>
    void OnReachedGameOfSkateFinish()
    {
        if (GlobalSettings.gameOfSkateAutoMode)
        {
            ResetAutoModeButtons();
        }
        else
        {
            ResetManualModeButtons();
            ResetJoystick();
        }

        GlobalSettings.SaveScore();

        StopAllSounds();
        PlaySound(soundOllieHit);
        currentGameState = GAME_STATE_LEVEL_FINISHED;
        TrickFinished();
        DoTrick(TRICK_VICTORY);

        ShowGUIPart(GUI_levelInfo);
        ShowGUIPart(GUI_levelInfoShadow);

        if (GlobalSettings.isBlueSkater)
        {
            SetGuiLevelInfoText(GlobalSettings.skatePlayer1Name + "\nSCORE: " + GlobalSettings.currentScoreSkatePlayer1);
        }
        else
        {
            SetGuiLevelInfoText(GlobalSettings.skatePlayer2Name + "\nSCORE: " + GlobalSettings.currentScoreSkatePlayer2);
        }

    }

    /// <summary>
    /// Finishes a level. It awards score, token and no-slam achievements, adds the token bonus (and
    /// a lives bonus on the final level), grants a life, clears the checkpoint, saves, starts the
    /// victory animation, builds the result text and share message, and then advances the saved
    /// level number.
    /// </summary>
    void OnReachedFinish()
    {
        bool hasLivesAchievement = false;
        bool hasScoreAchievement = false;
        bool hasTokensAchievement = false;
        int levelNumber = 0;
        if (GlobalSettings.levelSelectMode)
        {
            levelNumber = GlobalSettings.levelSelectCurrentLevelNumber;
        }
        else
        {
            levelNumber = GlobalSettings.currentLevelNumber;
        }
        // Records which achievements existed before this finish, so the last-play flags below mark
        // only achievements earned for the first time.
        if (GlobalSettings.HasAchievement(levelNumber, GlobalSettings.ACHIEVE_TYPE_LIVES))
        {
            hasLivesAchievement = true;
        }
        if (GlobalSettings.HasAchievement(levelNumber, GlobalSettings.ACHIEVE_TYPE_SCORE))
        {
            hasScoreAchievement = true;
        }
        if (GlobalSettings.HasAchievement(levelNumber, GlobalSettings.ACHIEVE_TYPE_TOKENS))
        {
            hasTokensAchievement = true;
        }

        bool levelBonusScore = false;
        bool allTokensBonus = false;
        bool noSlamsBonus = false;

        if (GlobalSettings.autoMode)
        {
            ResetAutoModeButtons();
        }
        else
        {
            ResetManualModeButtons();
            ResetJoystick();
        }

        if (GlobalSettings.levelSelectMode)
        {
            GlobalSettings.levelSelectLastTokenCount = GlobalSettings.levelSelectTokensCollectedLevel;
        }
        else
        {
            GlobalSettings.lastTokenCount = GlobalSettings.tokensCollectedLevel;
        }

        int tokenScore = 0;

        // The level score is the total minus the score at level start, compared with the target
        // for this level (index level - 1). For example, 52000 total minus 40000 at start is
        // 12000, which earns the score achievement if the target is 12000 or less.
        if (GlobalSettings.levelSelectMode)
        {
            int levelScore = (int)GlobalSettings.levelSelectCurrentScore - GlobalSettings.levelSelectLevelStartScore;
            if (levelScore >= GlobalSettings.levelScoresToBeat[GlobalSettings.levelSelectCurrentLevelNumber - 1])
            {
                GlobalSettings.AddLevelAchievement(GlobalSettings.levelSelectCurrentLevelNumber, GlobalSettings.ACHIEVE_TYPE_SCORE);
               levelBonusScore = true;
            }
        }
        else
        {
            int levelScore = (int)GlobalSettings.currentScore - GlobalSettings.levelStartScore;
            if (levelScore >= GlobalSettings.levelScoresToBeat[GlobalSettings.currentLevelNumber - 1])
            {
                GlobalSettings.AddLevelAchievement(GlobalSettings.currentLevelNumber, GlobalSettings.ACHIEVE_TYPE_SCORE);
                levelBonusScore = true;
            }
        }

        // Score earned in the level before the token bonus, used for the share message and
        // lastLevelOnlyScore.
        int levelWithoutTokenScore = 0;
        if (GlobalSettings.levelSelectMode)
        {
            levelWithoutTokenScore = (int)GlobalSettings.levelSelectCurrentScore - GlobalSettings.levelSelectLevelStartScore;
        }
        else
        {
            levelWithoutTokenScore = (int)GlobalSettings.currentScore - GlobalSettings.levelStartScore;
        }

        // Five or more tokens give a flat 10000 plus the tokens achievement; fewer give 1000 each,
        // so 3 tokens add 3000.
        if (GlobalSettings.levelSelectMode)
        {
            if (GlobalSettings.levelSelectLastTokenCount >= 5)
            {
                tokenScore = 10000;
                GlobalSettings.AddLevelAchievement(GlobalSettings.levelSelectCurrentLevelNumber, GlobalSettings.ACHIEVE_TYPE_TOKENS);
                allTokensBonus = true;
            }
            else
            {
                tokenScore = GlobalSettings.levelSelectLastTokenCount * 1000;
            }
        }
        else
        {
            if (GlobalSettings.lastTokenCount >= 5)
            {
                tokenScore = 10000;
                GlobalSettings.AddLevelAchievement(GlobalSettings.currentLevelNumber, GlobalSettings.ACHIEVE_TYPE_TOKENS);
                allTokensBonus = true;
            }
            else
            {
                tokenScore = GlobalSettings.lastTokenCount * 1000;
            }
        }
        if (GlobalSettings.levelSelectMode)
        {
            GlobalSettings.levelSelectCurrentScore += tokenScore;
            GlobalSettings.levelSelectLastTokenBonus = tokenScore;
        }
        else
        {
            GlobalSettings.currentScore += tokenScore;
            GlobalSettings.lastTokenBonus = tokenScore;
        }

        bool gameFinished = false;
        // Only the final level of a normal run adds 10000 per remaining life, capped at 100000; 12
        // lives would give 120000 and be capped to 100000. The bonus is worked out before the life
        // below is added.
        if (!GlobalSettings.levelSelectMode && GlobalSettings.currentLevelNumber == GlobalSettings.numberOfLevels)
        {
            float extraLifeBonus = GlobalSettings.numberOfLives * 10000f;
            extraLifeBonus = Mathf.Min(extraLifeBonus, 100000f);
           
            GlobalSettings.currentScore += extraLifeBonus;
            GlobalSettings.inGame = false;
            gameFinished = true;
            // Share message for completing the whole game, with the total score and the
            // achievement percentage. The later per-level text is skipped when gameFinished is
            // set.
            GlobalSettings.twitterMessage = "I just beat all 40 levels of the game Stick Skater http://game.example/getit Total score:" +
                                            GlobalSettings.currentScore + " (" + GlobalSettings.GetTotalAchievementsPercentage() + "% achievements)";
        }

        // No slams in this level earns the no-slams achievement, recorded after the lives, tokens
        // and checkpoint are saved.
        if (GlobalSettings.levelSelectMode)
        {
            if (GlobalSettings.levelSelectLevelSlamCount == 0)
            {
                noSlamsBonus = true;
            }
        }
        else
        {
            if (GlobalSettings.levelSlamCount == 0)
            {
                noSlamsBonus = true;
            }
        }

        // Every finished level grants one life, moves this level's tokens into the total and
        // clears the checkpoint, so the next level starts from its own default position.
        if (GlobalSettings.levelSelectMode)
        {
            GlobalSettings.levelSelectNumberOfLives++;
            GlobalSettings.levelSelectTokensCollectedTotal += GlobalSettings.levelSelectTokensCollectedLevel;
            GlobalSettings.levelSelectTokensCollectedLevel = 0;
            GlobalSettings.levelSelectCurrentCheckpointXPos = 0;
            GlobalSettings.levelSelectCurrentCheckpointYPos = 0;
            GlobalSettings.SaveLevelSelectScore();
        }
        else
        {
            GlobalSettings.numberOfLives++;
            GlobalSettings.tokensCollectedTotal += GlobalSettings.tokensCollectedLevel;
            GlobalSettings.tokensCollectedLevel = 0;
            GlobalSettings.currentCheckpointXPos = 0;
            GlobalSettings.currentCheckpointYPos = 0;
            GlobalSettings.SaveScore();
        }

        if (noSlamsBonus)
        {
            if (GlobalSettings.levelSelectMode)
            {
                GlobalSettings.AddLevelAchievement(GlobalSettings.levelSelectCurrentLevelNumber, GlobalSettings.ACHIEVE_TYPE_LIVES);
            }
            else
            {
                GlobalSettings.AddLevelAchievement(GlobalSettings.currentLevelNumber, GlobalSettings.ACHIEVE_TYPE_LIVES);
            }
        }

        // Stops the loops and enters the finished state before starting the victory animation.
        // UpdateFinish then waits for that animation to end.
        StopAllSounds();
        PlaySound(soundOllieHit);
        boosting = false;
        currentGameState = GAME_STATE_LEVEL_FINISHED;
        TrickFinished();
        DoTrick(TRICK_VICTORY);

        ShowGUIPart(GUI_levelInfo);
        ShowGUIPart(GUI_levelInfoShadow);

        int textLevelNumber = 0;
        if (GlobalSettings.levelSelectMode)
        {
            textLevelNumber = GlobalSettings.levelSelectCurrentLevelNumber;
        }
        else
        {
            textLevelNumber = GlobalSettings.currentLevelNumber;
        }
        SetGuiLevelInfoText(" LEVEL COMPLETE!");
        if (!gameFinished)
        {
            GlobalSettings.twitterMessage = "I just finished level " + textLevelNumber +
                                            " of the game Stick Skater http://game.example/getit ";
        }
        int levelAchievementCount = 0;
        string achievementString = string.Empty;
        // Appends one text line per achievement. The achievement sound plays only for the first
        // one, and achievementString collects their names separated by commas for the share
        // message.
        if (levelBonusScore)
        {
            SetGuiLevelInfoText(levelInfoText.text + "\nHIGH SCORE ACHIEVEMENT!");
            if (levelAchievementCount == 0)
            {
                PlaySound(soundAchievement);
            }
            if (!hasScoreAchievement)
            {
                GlobalSettings.lastPlayGotScoreAchievement = true;
            }
            achievementString += "Score";
            levelAchievementCount++;
        }

        if (allTokensBonus)
        {
            SetGuiLevelInfoText(levelInfoText.text + "\nALL TOKENS ACHIEVEMENT!");
            if (levelAchievementCount == 0)
            {
                PlaySound(soundAchievement);
                 achievementString += "Tokens";
            }
            else
            {
                  achievementString += ",Tokens";
            }
            if (!hasTokensAchievement)
            {
                GlobalSettings.lastPlayGotTokensAchievement = true;
            }
            
            levelAchievementCount++;
        }

        if (noSlamsBonus)
        {
            SetGuiLevelInfoText(levelInfoText.text + "\nNO SLAMS ACHIEVEMENT!");
            if (levelAchievementCount == 0)
            {
                PlaySound(soundAchievement);
                achievementString += "No Slams";
            }
            else
            {
                achievementString += ",No Slams";
            }
            if (!hasLivesAchievement)
            {
                GlobalSettings.lastPlayGotLivesAchievement = true;
            }
            
            levelAchievementCount++;
        }
        // Wraps the achievement names in parentheses, for example " (Score,Tokens)".
        if(levelAchievementCount > 0)
        {
            achievementString = " ("+achievementString+")";
        }
        // Adds the goal count, the names and the points to the per-level share message, in
        // singular or plural form.
        if (!gameFinished)
        {

            if (levelAchievementCount == 0)
            {
                GlobalSettings.twitterMessage = GlobalSettings.twitterMessage +
                 "with " + levelWithoutTokenScore + " pts";
            }
            else if (levelAchievementCount == 1)
            {
                GlobalSettings.twitterMessage = GlobalSettings.twitterMessage +
                 "with 1 goal" + achievementString + " and " + levelWithoutTokenScore + " pts";
            }
            else if (levelAchievementCount == 2)
            {
                GlobalSettings.twitterMessage = GlobalSettings.twitterMessage +
                 "with " + levelAchievementCount + " goals" + achievementString + " and " + levelWithoutTokenScore + " pts";
            }
            else if (levelAchievementCount == 3)
            {
                GlobalSettings.twitterMessage = GlobalSettings.twitterMessage +
                 "with " + levelAchievementCount + " goals" + achievementString + " and " + levelWithoutTokenScore + " pts";
            }
        }
        GlobalSettings.lastLevelOnlyScore = levelWithoutTokenScore;

        GlobalSettings.SaveAchievements();
        GlobalSettings.lastPlayAchievementCount = levelAchievementCount;
        // Cuts the share message to its first 140 characters.
        if (GlobalSettings.twitterMessage.Length > 140)
        {
            GlobalSettings.twitterMessage = GlobalSettings.twitterMessage.Substring(0, 140);
        }
        // Advances the saved level number and unlocks it before resetting the per-level values, so
        // the next scene loads the next level.
        if (GlobalSettings.levelSelectMode)
        {
            GlobalSettings.levelSelectCurrentLevelNumber++;
            GlobalSettings.SaveNumberOfLevelsUnlocked(GlobalSettings.levelSelectCurrentLevelNumber);
            GlobalSettings.levelSelectTokensCollectedLevel = 0;
            GlobalSettings.SaveLevelSelectUserData();
            GlobalSettings.ResetLevelSelectLevelValues();
        }
        else
        {
            GlobalSettings.currentLevelNumber++;
            GlobalSettings.SaveNumberOfLevelsUnlocked(GlobalSettings.currentLevelNumber);
            GlobalSettings.tokensCollectedLevel = 0;
            GlobalSettings.SaveUserData();
            GlobalSettings.ResetLevelValues();
        }
    }
    /// <summary>
    /// Enters the game over state. It resets score, lives and level tokens for the active mode to
    /// their starting values and saves them at once. UpdateGameOver then opens a menu.
    /// </summary>
    void OnGameOver()
    {
        currentGameState = GAME_STATE_GAME_OVER;
        SetGuiLevelInfoText("GAME OVER!");

        ShowGUIPart(GUI_levelInfo);
        ShowGUIPart(GUI_levelInfoShadow);

        if (GlobalSettings.levelSelectMode)
        {
            GlobalSettings.levelSelectCurrentScore = 0;
            GlobalSettings.levelSelectNumberOfLives = GlobalSettings.initNumberOfLives;
            GlobalSettings.levelSelectTokensCollectedLevel = 0;
            GlobalSettings.SaveLevelSelectUserData();
            GlobalSettings.SaveLevelSelectUserLives();
            GlobalSettings.SaveLevelSelectScore();
        }
        else
        {
            GlobalSettings.currentScore = 0;
            GlobalSettings.numberOfLives = GlobalSettings.initNumberOfLives;
            GlobalSettings.tokensCollectedLevel = 0;
            GlobalSettings.SaveUserData(true);
            GlobalSettings.SaveUserLives();
            GlobalSettings.SaveScore();
        }
    }

    /// <summary>
    /// After gameOverDelay (3 seconds) level select opens the in-game menu with game over labels,
    /// and other modes open the continue menu. Either one sets showMenu, so Update stops reaching
    /// this method.
    /// </summary>
    void UpdateGameOver()
    {
        if(currentMenuMode != MENU_CONTINUE_INGAME)
        {
            gameOverTimer += currentDelta;
            if (gameOverTimer > gameOverDelay)
            {
                if(GlobalSettings.levelSelectMode)
                {
                    ShowIngameMenu();
                } 
                else
                {
                    ShowContinueMenu();
                }
            }
        }
    }

    void SetGuiLevelInfoText(string theText)
    {
        levelInfoText.text = theText;
        levelInfoShadowText.text = theText;
    }

    /// <summary>
    /// Slope of the current tile, or 0 when the skater is not over a tile.
    /// </summary>
    float GetCurrentSlope()
    {
        float returnSlope = 0f;
        if (currTile != null)
        {
            returnSlope = currTile.GetSlope();
        }
        return returnSlope;
    }

    /// <summary>
    /// Velocity update for one frame, in this order: friction and boost, then the speed limits for
    /// the current state, gravity or ground suction, slope following, the fall speed clamp,
    /// integration, and finally jump or fall starts taken from the sign of y. Nothing moves before
    /// the push-off takes off.
    /// </summary>
    void UpdateMovement()
    {
        if (standingStill)
            return;

        // Grinding on a flat tile loses 5 units per second; sloped grinds are left to the slope
        // locks below.
        if (currentMoveType == MOVE_GRINDING && currTile.GetSlope() == 0)
                moveVector.x -= frictionGrind * currentDelta;

        if(forwardBoost)
        {
            if (moveVector.x < forwardBoostAmount)
            {
                moveVector.x += currentDelta * 45f;
            }
            else
            {
                forwardBoost = false;
            }
        }

        if (currentMoveType == MOVE_ROLLING)
        {
            moveVector.x -= frictionRolling * currentDelta;
        }

        if (currentMoveType == MOVE_JUMPING)
        {
        }
        else if (currentMoveType == MOVE_FALLING)
        {
            // Falling drags forward speed by an amount proportional to the fall speed and never
            // lets it go below zero, so steep drops lose more forward travel.
            float slowdown = moveVector.y * fallingParabolicSlowdown;
            moveVector.x -= slowdown * currentDelta;
            if (moveVector.x < 0f)
                moveVector.x = 0f;

        }
        else
        {
            // Ground states (rolling, grinding, slamming) keep x between minimumSpeed and
            // maximumSpeed. For example, the first rolling frame after take-off raises x from 0 to
            // 25.
            if (moveVector.x < minimumSpeed)
                moveVector.x = minimumSpeed;
            else if (moveVector.x > maximumSpeed)
                moveVector.x = maximumSpeed;
        }

        // Gravity acts only in the air; rolling instead has y set to the constant suction each
        // frame.
        if (currentMoveType == MOVE_FALLING || currentMoveType == MOVE_JUMPING)
        {
            moveVector.y -= gravityForce * currentDelta;
        }
        else if (currentMoveType == MOVE_ROLLING)
        {
            moveVector.y = constantYSuck;
        }

        // A slam moves at a fixed speed, down and forward, whatever the velocity was.
        if(currentMoveType == MOVE_SLAMMING)
        {
            moveVector.y = constantYSuck;
            moveVector.x = 30f;
        }
        
        // Outside jumps, a slope lock makes y follow a 2:1 slope: downhill y = -x/2 while gaining
        // speed, for example x = 40 gives y = -20; uphill y = x/2 while losing speed. On the first
        // frame after leaving an uphill lock, y is zeroed.
        if (currentMoveType != MOVE_JUMPING)
        {
            if (downSlopeLock)
            {
                moveVector.x += downSlopeSpeedGain * currentDelta;
                moveVector.y = moveVector.x / -2f;
                prevDownSlopeLock = true;
            }
            else if (upSlopeLock)
            {
                moveVector.x -= upSlopeSpeedLoss * currentDelta;
                moveVector.y = moveVector.x / 2f;
                prevUpSlopeLock = true;
            }
            else if (prevUpSlopeLock)
            {
                prevUpSlopeLock = false;
                moveVector.y = 0f;
            }
            else if (prevDownSlopeLock)
            {
                prevDownSlopeLock = false;
            }
        }

        // Clamped after every change above, so no path falls faster than maxFallingSpeed.
        if (moveVector.y < maxFallingSpeed)
            moveVector.y = maxFallingSpeed;

        theSkater.position = new Vector3(theSkater.position.x + moveVector.x * currentDelta,
                                        theSkater.position.y + moveVector.y * currentDelta,
                                        theSkater.position.z + moveVector.z * currentDelta);

        // Rising speed not caused by an uphill lock starts a jump, which resets y to a pop speed.
        // Sinking speed not caused by a downhill lock starts a fall, except from ground states,
        // where negative y is the normal suction.
        if(currentMoveType != MOVE_SLAMMING)
        {
            if (moveVector.y > 0 && !upSlopeLock)
            {
                if (currentMoveType != MOVE_JUMPING)
                    OnJumpStart();
            }
            else if (moveVector.y < 0 && !downSlopeLock)
            {
                if (currentMoveType != MOVE_FALLING &&
                    currentMoveType != MOVE_ROLLING &&
                    currentMoveType != MOVE_GRINDING)
                    OnFallStart();
            }
        }

        UpdateRollSoundPitch();
    }

    /// <summary>
    /// Restarts the looping sound for the current move type when it is not playing, for example
    /// after the clip ended. Each restart stops the other loops first, so only one loop plays.
    /// </summary>
    void CheckForSoundDropouts()
    {
        if (currentMoveType == MOVE_ROLLING)
        {
            if (!soundRolling.audio.isPlaying)
            {
                StopAllLoopingSounds();
                PlaySound(soundRolling);
            }
        }
        else if (currentMoveType == MOVE_JUMPING || currentMoveType == MOVE_FALLING)
        {
            if (!soundAir.audio.isPlaying)
            {
                StopAllLoopingSounds();
                PlaySound(soundAir);
            }
        }
        else if (currentMoveType == MOVE_GRINDING)
        {
            if (currTile.IsLedge(theSkater))
            {
                if (!soundLedgeGrind.audio.isPlaying)
                {
                    StopAllLoopingSounds();
                    PlaySound(soundLedgeGrind);
                }
            }
            else
            {
                if (!soundRailGrind.audio.isPlaying)
                {
                    StopAllLoopingSounds();
                    PlaySound(soundRailGrind);
                }
            }
        }
    }

    /// <summary>
    /// Midground parallax. The camera's travel from its start, as a fraction of the level width
    /// (150 tiles) and height (25 tiles, also measured in tileWidth), is mapped onto the layer's
    /// start-to-end offsets and clamped. For example, half of the width gives an x offset of 8 +
    /// (-26 × 0.5) = -5.
    /// </summary>
    void UpdateMidgroundLayerPosition()
    {
        mainCamStartX = cameraStartPos.x;
        mainCamStartY = cameraStartPos.y;

        mainCamEndX = cameraStartPos.x + (tileWidth * maxTilesWide) - 80f;
        mainCamEndY = cameraStartPos.y - (tileWidth * maxTilesHigh);

        mainCamFractionX = (mainCamera.position.x - cameraStartPos.x) / (tileWidth * maxTilesWide);
        // Negated because the camera moves to lower y as the skater goes down the level.
        mainCamFractionY = ((mainCamera.position.y - cameraStartPos.y) / (tileWidth * maxTilesHigh)) * -1f;

        newLayerXPos = ((midLayerEndX - midLayerStartX) * mainCamFractionX) + midLayerStartX;
        newLayerYPos = ((midLayerEndY - midLayerStartY) * mainCamFractionY) + midLayerStartY;

        if(newLayerYPos > midLayerYLowerBounds)
        {
            newLayerYPos = midLayerYLowerBounds;
        } else if(newLayerYPos < midLayerYUpperBounds)
        {
            newLayerYPos = midLayerYUpperBounds;
        }
        if(newLayerXPos < midLayerXLowerBounds)
        {
            newLayerXPos = midLayerXLowerBounds;
        } else if(newLayerXPos > midLayerXUpperBounds)
        {
            newLayerXPos = midLayerXUpperBounds;
        }

        midgroundLayer.position = new Vector3(mainCamera.position.x + newLayerXPos,
                                 mainCamera.position.y + newLayerYPos,
                                  midgroundLayer.position.z);
    }

    /// <summary>
    /// Removes every checkpoint at or left of the resumed checkpoint's column so none of them
    /// trigger again. The saved position is x × tileWidth, so dividing by tileWidth gives the same
    /// column back and that checkpoint is removed too.
    /// </summary>
    void DeleteAllPriorCheckpointsInclusive()
    {
        Vector2 checkpointTileCoords = new Vector2(GlobalSettings.currentCheckpointXPos / GlobalSettings.tileWidth,
                GlobalSettings.currentCheckpointYPos / GlobalSettings.tileHeight);
        if (GlobalSettings.levelSelectMode)
        {
            checkpointTileCoords = new Vector2(GlobalSettings.levelSelectCurrentCheckpointXPos / GlobalSettings.tileWidth,
                GlobalSettings.levelSelectCurrentCheckpointYPos / GlobalSettings.tileHeight);
        }
        // Matches are collected first and removed in a second loop, so removing items does not
        // shift the list while it is being walked.
        ArrayList checkpointsToRemove = new ArrayList();
        for(int i = 0; i < levelSetupScript.checkPoints.Count; i++)
        {
            Vector2 tempPoint = (Vector2)(levelSetupScript.checkPoints[i]);
            if(checkpointTileCoords.x >= tempPoint.x)
            {
                checkpointsToRemove.Add(tempPoint);
            }
        }
        for(int i = 0; i < checkpointsToRemove.Count; i++)
        {
            Vector2 tempPoint = (Vector2)(checkpointsToRemove[i]);
            levelSetupScript.checkPoints.Remove(tempPoint);
        }
        checkpointsToRemove.Clear();
    }

    /// <summary>
    /// Continues after game over. It restores the starting lives and zero score, respawns at the
    /// last checkpoint, resets the level start score and the game state, and saves. The camera is
    /// placed after ResetGame because ResetGame moves it back to its start position.
    /// </summary>
    void ContinueGame()
    {
        if(GlobalSettings.levelSelectMode)
        {
            GlobalSettings.levelSelectCurrentScore = 0;
            GlobalSettings.levelSelectNumberOfLives = GlobalSettings.initNumberOfLives;
        } 
        else
        {
            GlobalSettings.currentScore = 0;
            GlobalSettings.numberOfLives = GlobalSettings.initNumberOfLives;
        }
        
        SetSkaterPositionAtLastCheckpoint();
        GlobalSettings.ResetLevelStartScore();
        ResetGame();
        mainCamera.position = new Vector3(theSkater.position.x + mainCameraOffsetX, theSkater.position.y + mainCameraOffsetY, mainCamera.position.z);
        if (GlobalSettings.levelSelectMode)
        {
            GlobalSettings.SaveLevelSelectUserData();
            GlobalSettings.SaveLevelSelectUserLives();
            GlobalSettings.SaveLevelSelectScore();
        } else
        {
            GlobalSettings.SaveUserData(true);
            GlobalSettings.SaveUserLives();
            GlobalSettings.SaveScore();
        }
        RefreshLives();
    }

    /// <summary>
    /// Handles the open menu in two phases. A tap on an item tints it and stores it, and the action
    /// runs once menuPressedDelay has passed. This uses the real frame time, since the clamped time
    /// is not updated while the menu is open.
    /// </summary>
    void UpdateIngameMenu()
    {
        if(menuItemPressed != MENU_ITEM_NONE)
        {
            menuPressedTimer += Time.deltaTime;

            if (menuPressedTimer >= menuPressedDelay)
            {
                menuPressedTimer = 0f;

                // In level select after game over this item is labelled LEVEL SELECT and loads
                // scene 1; otherwise it resumes by closing the menu.
                if (menuItemPressed == MENU_ITEM_RESUME)
                {
                    if (GlobalSettings.levelSelectMode && currentGameState == GAME_STATE_GAME_OVER)
                    {
                        menuItemPressed = MENU_ITEM_NONE;
                        ingameMenuMainMenu.renderer.material.color = guiMenuColor;
                        ShowGUIPart(loadingIcon);
                        Application.LoadLevel(1);
                    }
                    else
                    {
                        menuItemPressed = MENU_ITEM_NONE;
                        ingameMenuResumeGame.renderer.material.color = guiMenuColor;
                        HideIngameMenu();
                    }
                    return;
                }
                else if (menuItemPressed == MENU_ITEM_NEW_GAME)
                {
                    // Restart resets the mode's saved run. Level select loads scene 2; the other
                    // modes load scene 3.
                    menuItemPressed = MENU_ITEM_NONE;
                    ingameMenuNewGame.renderer.material.color = guiMenuColor;
                    if (GlobalSettings.levelSelectMode)
                    {
                        GlobalSettings.ResetLevelSelectGame();
                        ShowGUIPart(loadingIcon);
                        Application.LoadLevel(2);
                    }
                    else if (GlobalSettings.gameOfSkateMode)
                    {
                        GlobalSettings.ResetGameOfSkate();
                        ShowGUIPart(loadingIcon);
                        Application.LoadLevel(3);

                    }
                    else
                    {
                        GlobalSettings.ResetGame();
                        ShowGUIPart(loadingIcon);
                        Application.LoadLevel(3);

                    }

                    return;
                }
                else if (menuItemPressed == MENU_ITEM_MAIN_MENU)
                {
                    if (GlobalSettings.levelSelectMode && currentGameState == GAME_STATE_GAME_OVER)
                    {
                        GlobalSettings.levelSelectMode = false;
                        menuItemPressed = MENU_ITEM_NONE;
                        ingameMenuMainMenu.renderer.material.color = guiMenuColor;
                        ShowGUIPart(loadingIcon);
                        Application.LoadLevel(1);
                    }
                    else if (GlobalSettings.levelSelectMode)
                    {
                        GlobalSettings.levelSelectMode = true;
                        menuItemPressed = MENU_ITEM_NONE;
                        ingameMenuMainMenu.renderer.material.color = guiMenuColor;
                        ShowGUIPart(loadingIcon);
                        Application.LoadLevel(1);
                    }
                    else
                    {
                        menuItemPressed = MENU_ITEM_NONE;
                        ingameMenuMainMenu.renderer.material.color = guiMenuColor;
                        ShowGUIPart(loadingIcon);
                        Application.LoadLevel(1);
                    }
                    return;
                }
                else if (menuItemPressed == MENU_ITEM_CONTINUE_YES)
                {
                    menuItemPressed = MENU_ITEM_NONE;
                    ingameMenuContinueYes.renderer.material.color = guiMenuColor;
                    ContinueGame();
                    HideIngameMenu();
                    UpdateMidgroundLayerPosition();
                    return;
                }
                else if (menuItemPressed == MENU_ITEM_CONTINUE_NO)
                {
                    menuItemPressed = MENU_ITEM_NONE;
                    ingameMenuContinueNo.renderer.material.color = guiMenuColor;
                    ContinueGame();
                    ShowGUIPart(loadingIcon);
                    Application.LoadLevel(1);
                    return;
                }
            }

        }

        // A press is hit-tested only against the items of the menu that is open: resume, new game
        // and main menu for the in-game menu, yes and no for the continue menu.
        if(Input.GetButtonDown("Fire1")) {   
            if(currentMenuMode == MENU_INGAME)
            {
                if (CheckHit(ingameMenuResumeGame))
                {
                    menuItemPressed = MENU_ITEM_RESUME;
                    ingameMenuResumeGame.renderer.material.color = guiMenuPressedColor;
                    PlaySound(soundOllieHit);
                }
                else if (CheckHit(ingameMenuNewGame))
                {
                    menuItemPressed = MENU_ITEM_NEW_GAME;
                    ingameMenuNewGame.renderer.material.color = guiMenuPressedColor;
                    PlaySound(soundOllieHit);
                }
                else if (CheckHit(ingameMenuMainMenu))
                {
                    menuItemPressed = MENU_ITEM_MAIN_MENU;
                    ingameMenuMainMenu.renderer.material.color = guiMenuPressedColor;
                    PlaySound(soundOllieHit);
                }
            }
            else if(currentMenuMode == MENU_CONTINUE_INGAME)
            {
                if (CheckHit(ingameMenuContinueYes))
                {
                    menuItemPressed = MENU_ITEM_CONTINUE_YES;
                    ingameMenuContinueYes.renderer.material.color = guiMenuPressedColor;
                    PlaySound(soundOllieHit);
                }
                else if (CheckHit(ingameMenuContinueNo))
                {
                    menuItemPressed = MENU_ITEM_CONTINUE_NO;
                    ingameMenuContinueNo.renderer.material.color = guiMenuPressedColor;
                    PlaySound(soundOllieHit);
                }
            }
        }
    }

    /// <summary>
    /// Shows the yes/no continue menu after game over. It stops the loops, and HideIngameMenu
    /// restarts them later.
    /// </summary>
    void ShowContinueMenu()
    {
        StopAllSounds();
        ShowGUIPart(ingameMenuContinueGame);
        ShowGUIPart(ingameMenuContinueYes);
        ShowGUIPart(ingameMenuContinueNo);
        ShowGUIPart(ingameMenuBackground);
        showMenu = true;
        currentMenuMode = MENU_CONTINUE_INGAME;
    }

    /// <summary>
    /// Opens the pause or level-select menu. In level select the items are relabelled for game over
    /// or for a normal pause; other modes keep the labels the meshes already have.
    /// </summary>
    void ShowIngameMenu()
    { 
        StopAllSounds();
        PlaySound(soundOllieHit);
        ShowGUIPart(ingameMenuResumeGame);
        
        if (currentGameState == GAME_STATE_GAME_OVER && GlobalSettings.levelSelectMode)
        {
            SetGuiLevelInfoText(string.Empty);
            ingameMenuResumeGameMesh.text = "LEVEL SELECT";
            ingameMenuNewGameMesh.text = "RESTART LEVEL";
            ingameMenuMainMenuMesh.text = "MAIN MENU";
        }
        else if(currentGameState != GAME_STATE_GAME_OVER && GlobalSettings.levelSelectMode)
        {
            ingameMenuResumeGameMesh.text = "RESUME GAME";
            ingameMenuNewGameMesh.text = "RESTART LEVEL";
            ingameMenuMainMenuMesh.text = "MAIN MENU";
        }
        ShowGUIPart(ingameMenuMainMenu);
        ShowGUIPart(ingameMenuNewGame);
        ShowGUIPart(ingameMenuBackground);
        currentMenuMode = MENU_INGAME;
        showMenu = true;
    }

    /// <summary>
    /// Closes both menus and restarts the looping sound for the current move type, since opening a
    /// menu stopped all loops. In Start the move type is still none, so nothing plays.
    /// </summary>
    void HideIngameMenu()
    { 
        currentMenuMode = MENU_NONE;
        HideGUIPart(ingameMenuResumeGame);
        HideGUIPart(ingameMenuMainMenu);
        HideGUIPart(ingameMenuNewGame);
        HideGUIPart(ingameMenuBackground);
        showMenu = false;

        HideGUIPart(ingameMenuContinueGame);
        HideGUIPart(ingameMenuContinueYes);
        HideGUIPart(ingameMenuContinueNo);
	
        //resume sound that has stopped.
        if (currentMoveType == MOVE_ROLLING)
        {
            PlaySound(soundRolling);
        }
        else if (currentMoveType == MOVE_JUMPING || currentMoveType == MOVE_FALLING)
        {
            PlaySound(soundAir);
        }
        else if (currentMoveType == MOVE_SLAMMING)
        {
            PlaySound(soundSlam);
        }
        else if (currentMoveType == MOVE_GRINDING)
        {
            if (currTile.IsLedge(theSkater))
            {
                PlaySound(soundLedgeGrind);
            }
            else
            {
                PlaySound(soundRailGrind);
            }
        }
    }

    void RefreshLives()
    {
        if (GlobalSettings.levelSelectMode)
        {
            livesTextMesh.text = string.Empty + GlobalSettings.levelSelectNumberOfLives;
        } else
        {
            livesTextMesh.text = string.Empty + GlobalSettings.numberOfLives;
        }

    }

    /// <summary>
    /// Adds one life to the active mode's count, updates the display and plays the extra life
    /// sound.
    /// </summary>
    void AddLife()
    {
        if (GlobalSettings.levelSelectMode)
        {
            GlobalSettings.levelSelectNumberOfLives++;
            livesTextMesh.text = string.Empty + GlobalSettings.levelSelectNumberOfLives;
        } else
        {
            GlobalSettings.numberOfLives++;
            livesTextMesh.text = string.Empty + GlobalSettings.numberOfLives;
        }
        
        PlaySound(soundExtraLife);
    }

    /// <summary>
    /// A slam with 0 lives left is game over; otherwise one life is taken. With 1 life, a slam
    /// leaves 0 and the next slam ends the game.
    /// </summary>
    void SubtractLife()
    {
        if (GlobalSettings.levelSelectMode)
        {
            if (GlobalSettings.levelSelectNumberOfLives == 0)
            {
                OnGameOver();
                return;
            }
            GlobalSettings.levelSelectNumberOfLives--;
            livesTextMesh.text = string.Empty + GlobalSettings.levelSelectNumberOfLives;
        } else
        {
            if (GlobalSettings.numberOfLives == 0)
            {
                OnGameOver();
                return;
            }
            GlobalSettings.numberOfLives--;
            livesTextMesh.text = string.Empty + GlobalSettings.numberOfLives;
        }
        
    }

    /// <summary>
    /// Brings back every collected pickup after a slam. A pickup whose x is negative was moved away
    /// by TriggerTokenHit: it moves back by 99999 and its map value regains 999. The lists are not
    /// cleared, so the negative-x check keeps a pickup from being restored twice.
    /// </summary>
    void ResetTokens()
    {
        for(int i = 0; i < hiddenTokens.Count; i++)
        {
            Transform theToken = (Transform)hiddenTokens[i];
            Vector2 theMapCoords = (Vector2)hiddenTokenMapCoords[i];
            if(theToken.position.x < 0f)
            {
                theToken.position = new Vector3(theToken.position.x + 99999f, theToken.position.y + 99999f, theToken.position.z + 99999f);
                levelSetupScript.levelMap[(int)theMapCoords.y,(int)theMapCoords.x] = levelSetupScript.levelMap[(int)theMapCoords.y,(int)theMapCoords.x] + 999;
            }

        }
        RefreshTokenDisplay();
    }

    /// <summary>
    /// Collects the pickup at a map cell, but only for values 42 and 43. Subtracting 999 makes the
    /// value negative, for example 42 becomes -957, so it leaves the pickup range and
    /// GetTileAtIndex reads it as empty until ResetTokens adds 999 back.
    /// </summary>
    void TriggerTokenHit(int mapX, int mapY)
    {
        int tileIndex = levelSetupScript.levelMap[mapY, mapX];

        if (tileIndex >= TOKEN_LIFE_INDEX && tileIndex <= TOKEN_2X_INDEX)
        {
            levelSetupScript.levelMap[mapY, mapX] = tileIndex - 999;
            // Pickup transforms are looked up by a "x_y" key of their map cell, for example
            // "12_7".
            Transform tokenToHide = (Transform)levelSetupScript.tokenHash[string.Empty + mapX + "_" + mapY];
            tokenEmitter.transform.position = tokenToHide.position;
            tokenEmitter.Emit();

            // Hidden by moving 99999 units back on every axis. ResetTokens looks for the resulting
            // negative x to restore it.
            tokenToHide.position = new Vector3(tokenToHide.position.x - 99999f, tokenToHide.position.y - 99999f, tokenToHide.position.z - 99999f);
            hiddenTokens.Add(tokenToHide);
            hiddenTokenMapCoords.Add(new Vector2(mapX, mapY));
            // Value 42 adds one to the level token count and 2000 to the score, up to 5 tokens per
            // level. The score goes straight to the total, not through the combo.
            if(tileIndex == 42)
            {
                if (GlobalSettings.levelSelectMode)
                {
                    if (GlobalSettings.levelSelectTokensCollectedLevel < 5)
                    {
                        GlobalSettings.levelSelectTokensCollectedLevel++;
                        GlobalSettings.levelSelectCurrentScore += 2000;
                    }
                }
                else
                {
                    if (GlobalSettings.tokensCollectedLevel < 5)
                    {
                        GlobalSettings.tokensCollectedLevel++;
                        GlobalSettings.currentScore += 2000;
                    }
                }
                    PlaySound(soundToken);
                    RefreshTokenDisplay();
                
            }
            else if(tileIndex == 43)
            {
              // Value 43 sets a 3x multiplier for the current combo instead of counting a token.
              tokenMultiplier = 3;
              PlaySound(soundToken);
              tokenBonus = true;
            }
        }
    }

    void RefreshTokenDisplay()
    {
        if (GlobalSettings.levelSelectMode)
        {
            tokensTextMesh.text = string.Empty + GlobalSettings.levelSelectTokensCollectedLevel + "/5";
        } else
        {
            tokensTextMesh.text = string.Empty + GlobalSettings.tokensCollectedLevel + "/5";
        }
        
    }

    /// <summary>
    /// Decides whether a flip trick may start. Rolling always allows it. Falling or jumping allows
    /// it only within 0.1 seconds of leaving the ground, and only once: leaving a ledge at 5.00 s
    /// and swiping at 5.07 s works, at 5.15 s it does not. Grinding, landing and pushing allow it,
    /// and no trick may start while another air trick is in progress.
    /// </summary>
    bool CanDoFirstLevelTrick()
    {
        if (!IsTricking())
        {
            if (currentMoveType == MOVE_ROLLING)
            {
                return true;
            }
            else if (currentMoveType == MOVE_FALLING)
            {
                if (Time.time - lastFallTime < trickTimeBuffer && trickBufferAllowed)
                {
                    trickBufferAllowed = false;
                    return true;
                }
                return false;
            }
            else if (currentMoveType == MOVE_JUMPING)
            {
                if (Time.time - lastJumpTime < trickTimeBuffer && trickBufferAllowed)
                {
                    trickBufferAllowed = false;
                    return true;
                }
                return false;
            }
            else if (currentMoveType == MOVE_GRINDING || currentTrick == TRICK_LAND_SOFT || 
                currentTrick == TRICK_LAND_HARD || currentTrick == TRICK_PUSH)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    bool IsThumbInsideBounds(Vector2 touchPosition, Rect analogBounds)
    {
        return analogBounds.Contains(touchPosition);
    }

    /// <summary>
    /// Screen halves split the input: the right half (x above half the width) starts swipes and
    /// tricks, the left half (up to and including the middle) pushes, so each x falls in exactly
    /// one area.
    /// </summary>
    bool IsSwipeArea(Vector2 swipeStartPos)
    {
        if (swipeStartPos.x > (GlobalSettings.GetScreenWidth() / 2f))
            return true;
        return false;
    }

    bool IsPushArea(Vector2 pushPos)
    {
        if(pushPos.x <= (GlobalSettings.GetScreenWidth() / 2f))
            return true;

        return false;
    }

    /// <summary>
    /// Plays the checkpoint sound and saves the score; the position was already stored by
    /// CheckReachedCheckpoint.
    /// </summary>
    void OnReachedCheckpoint()
    {
        reachCount++;
        PlaySound(soundCheckPoint);
        if (GlobalSettings.levelSelectMode)
        {
            GlobalSettings.SaveLevelSelectScore();
        } else
        {
            GlobalSettings.SaveScore();
        }
        
    }

    /// <summary>
    /// A checkpoint at map cell (cx, cy) triggers when the skater's cell is in a 2x2 block: x from
    /// cx to cx + 1 and y from cy - 1 to cy. For checkpoint (40, 10), cell (41, 9) triggers and
    /// (42, 9) does not. The world position is stored and the checkpoint removed, so each one
    /// triggers once, and at most one per frame.
    /// </summary>
    bool CheckReachedCheckpoint()
    {
        Vector2 skaterTile = GetCurrentTileIndex();
        for (int i = 0; i < levelSetupScript.checkPoints.Count; i++) {
            Vector2 checkpoint = (Vector2)(levelSetupScript.checkPoints[i]);
            if (skaterTile.x >= checkpoint.x && skaterTile.x < checkpoint.x + 2 && skaterTile.y <= checkpoint.y && skaterTile.y > checkpoint.y - 2) {
                Vector2 checkpointXY = GetTilePositionFromXY(checkpoint.x, checkpoint.y);
                if(GlobalSettings.levelSelectMode)
                {
                    GlobalSettings.levelSelectCurrentCheckpointXPos = checkpointXY.x;
                    GlobalSettings.levelSelectCurrentCheckpointYPos = checkpointXY.y;
                } 
                else
                {
                    GlobalSettings.currentCheckpointXPos = checkpointXY.x;
                    GlobalSettings.currentCheckpointYPos = checkpointXY.y;
                }
                
                levelSetupScript.checkPoints.RemoveAt(i);
                OnReachedCheckpoint();
                return true;
            }
        }

        return false; 
    }

    /// <summary>
    /// Finish is reached once the skater's column is past a finish point's column and within 3 rows
    /// of it.
    /// </summary>
    bool CheckReachedFinish() {
        Vector2 skaterTile = GetCurrentTileIndex();
        for (int i = 0; i < levelSetupScript.finishPoints.Count; i++) {
            Vector2 finish = (Vector2)(levelSetupScript.finishPoints[i]);
            if (skaterTile.x > finish.x && Mathf.Abs(skaterTile.y - finish.y) < 4) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Moves the joystick knob sprite to show the direction of the last trick. movedJoy is set even
    /// with controls hidden, so UpdateJoystick's return timer behaves the same. For example,
    /// north-east moves the knob (+1.5, +1.5) and south-east (+2.0, -1.5).
    /// </summary>
    void SetJoystickPosition(int newJoyPos)
    {
        movedJoy = true;
        if (!GlobalSettings.showControls)
        {
            return;
        }
        currentJoyPosition = newJoyPos;
        if (currentJoyPosition == JOY_CENTER)
        {
            GUI_joystickKnobTransform.localPosition = joystickKnobCenter;
        }
        else if (currentJoyPosition == JOY_NORTH)
        {
            GUI_joystickKnobTransform.localPosition = 
                new Vector3(joystickKnobCenter.x, joystickKnobCenter.y + joystickMoveDist,
                joystickKnobCenter.z);
        }
        else if (currentJoyPosition == JOY_EAST)
        {
            GUI_joystickKnobTransform.localPosition =
                new Vector3(joystickKnobCenter.x + joystickMoveDist + joystickMoveDistHorizOffset, joystickKnobCenter.y,
                joystickKnobCenter.z);
        }
        else if (currentJoyPosition == JOY_SOUTH)
        {
            GUI_joystickKnobTransform.localPosition =
                new Vector3(joystickKnobCenter.x, joystickKnobCenter.y - joystickMoveDist,
                joystickKnobCenter.z);
        }
        else if (currentJoyPosition == JOY_WEST)
        {
            GUI_joystickKnobTransform.localPosition =
                new Vector3(joystickKnobCenter.x - joystickMoveDist - joystickMoveDistHorizOffset, joystickKnobCenter.y,
                joystickKnobCenter.z);
        }
        else if (currentJoyPosition == JOY_NORTH_EAST)
        {
            GUI_joystickKnobTransform.localPosition =
                new Vector3(joystickKnobCenter.x + (joystickMoveDist * diagonalRatio), joystickKnobCenter.y + (joystickMoveDist * diagonalRatio),
                joystickKnobCenter.z);
        }
        else if (currentJoyPosition == JOY_SOUTH_EAST)
        {
            GUI_joystickKnobTransform.localPosition =
                new Vector3(joystickKnobCenter.x + (joystickMoveDist * lowerHalfDiagonalRatio), joystickKnobCenter.y - (joystickMoveDist * diagonalRatio),
                joystickKnobCenter.z);
        }
        else if (currentJoyPosition == JOY_SOUTH_WEST)
        {
            GUI_joystickKnobTransform.localPosition =
                new Vector3(joystickKnobCenter.x - (joystickMoveDist * lowerHalfDiagonalRatio), joystickKnobCenter.y - (joystickMoveDist * diagonalRatio),
                joystickKnobCenter.z);
        }
        else if (currentJoyPosition == JOY_NORTH_WEST)
        {
            GUI_joystickKnobTransform.localPosition =
                new Vector3(joystickKnobCenter.x - (joystickMoveDist * diagonalRatio), joystickKnobCenter.y + (joystickMoveDist * diagonalRatio),
                joystickKnobCenter.z);
        }
    }

    /// <summary>
    /// Manual mode touch input. It runs the button and knob return timers, then looks at each
    /// touch: a touch starting on the right half begins a swipe, one on the left half pushes, a
    /// swipe far enough picks a trick from its direction, and a release without a swipe ollies.
    /// </summary>
    void UpdateJoystick()
    {
        if (pushButtonDown)
        {
            pushButtonDownTimer += Time.deltaTime;
            if (pushButtonDownTimer > buttonDownDelay)
            {
                pushButtonDown = false;
                pushButtonDownTimer = 0f;
                if (GlobalSettings.showControls)
                {
                    ShowGUIPart(GUI_buttonPushUpTransform);
                    HideGUIPart(GUI_buttonPushDownTransform);
                }
                pushButtonTouchID = -1;
            }
        }
        if (movedJoy) {
            joystickTimer += Time.deltaTime;
            if (joystickTimer >= joystickDelay) {
                ResetJoystick();

                movedJoy = false;
                joystickTimer = 0f;
            }
        }

        // A swipe that has not moved far enough within 1 second is dropped, so a later movement
        // cannot fire a stale trick.
        if (startedSwipe) {
            timeSinceSwipeStart += Time.deltaTime;
            if (timeSinceSwipeStart > swipeTimeout)
            {
                timeSinceSwipeStart = 0f;
                startedSwipe = false;
                swipeButtonTouchID = -1;
            }
        }

        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch finger = Input.GetTouch(i);
            if (finger.phase == TouchPhase.Began)
            {
                if (IsSwipeArea(finger.position) && !startedSwipe)
                {
                    startedSwipe = true;
                    startSwipePos = finger.position;
                    swipeButtonTouchID = finger.fingerId;
                    timeSinceSwipeStart = 0f;
                    ResetJoystick();
                    movedJoy = false;
                    joystickTimer = 0f;
                }
                // Pushing needs a trick to be allowed, no grind, and no push already running.
                if (IsPushArea(finger.position) && CanDoFirstLevelTrick() && currentMoveType != MOVE_GRINDING && currentTrick != TRICK_PUSH)
                {
                    DoTrick(TRICK_PUSH);
                    pushButtonDownTimer = 0f;
                    pushButtonDown = true;
                    if (GlobalSettings.showControls)
                    {
                        HideGUIPart(GUI_buttonPushUpTransform);
                        ShowGUIPart(GUI_buttonPushDownTransform);
                    }
                }
            }
            else if (finger.phase == TouchPhase.Moved)
            {
                if (startedSwipe && finger.fingerId == swipeButtonTouchID)
                {
                    if (IsSwipeArea(finger.position))
                    {
                        Vector2 currentSwipePos = finger.position;
                        // Once the finger is more than 7 pixels from the start, the angle to the
                        // +x axis (0 to 180 degrees) and whether the finger went up choose the
                        // trick. Swiping from (600,200) to (605,210) is about 11.2 pixels at 63.4
                        // degrees, going up, so it picks a kickflip.
                        if (Mathf.Abs(Vector2.Distance(startSwipePos, currentSwipePos)) > minSwipeDistance)
                        {

                            Vector3 fromVector3 = new Vector3(1, 0, 0);
                            Vector3 toVector3 = new Vector3(currentSwipePos.x - startSwipePos.x, currentSwipePos.y - startSwipePos.y, 0);
                            float swipeAngle = Vector3.Angle(fromVector3, toVector3);
                            bool swipeGoingUp = false;
                            if (currentSwipePos.y > startSwipePos.y)
                            {
                                swipeGoingUp = true;
                            }

                            // Where a flip trick is allowed, the five angle bands choose flips.
                            // Otherwise the swipe asks for a grind: four quadrant grinds normally,
                            // or the same angle bands mapped to grinds in extra tricks mode.
                            if (CanDoFirstLevelTrick())
                            {
                                if (swipeAngle <= 25f)
                                {
                                    DoTrick(TRICK_360_OLLIE);
                                    SetJoystickPosition(JOY_EAST);
                                }
                                else if (swipeAngle > 25f && swipeAngle <= 65f)
                                {
                                    if (swipeGoingUp)
                                    {
                                        DoTrick(TRICK_KICKFLIP);
                                        SetJoystickPosition(JOY_NORTH_EAST);
                                    }
                                    else
                                    {
                                        DoTrick(TRICK_360_KICKFLIP);
                                        SetJoystickPosition(JOY_SOUTH_EAST);
                                    }

                                }
                                else if (swipeAngle > 65f && swipeAngle <= 115f)
                                {
                                    if (swipeGoingUp)
                                    {
                                        DoTrick(TRICK_NOLLIE_POPSHUV);
                                        SetJoystickPosition(JOY_NORTH);
                                    }
                                    else
                                    {
                                        DoTrick(TRICK_POPSHUV);
                                        SetJoystickPosition(JOY_SOUTH);
                                    }
                                }
                                else if (swipeAngle > 115f && swipeAngle <= 155f)
                                {
                                    if (swipeGoingUp)
                                    {
                                        DoTrick(TRICK_NOLLIE_FLIP);
                                        SetJoystickPosition(JOY_NORTH_WEST);
                                    }
                                    else
                                    {
                                        DoTrick(TRICK_NOLLIE_360_KICKFLIP);
                                        SetJoystickPosition(JOY_SOUTH_WEST);
                                    }
                                }
                                else if (swipeAngle > 155f && swipeAngle <= 180f)
                                {
                                    DoTrick(TRICK_NOLLIE_360_OLLIE);
                                    SetJoystickPosition(JOY_WEST);
                                }
                                else
                                {
                                    DoTrick(TRICK_OLLIE);
                                }

                            }
                            else
                            {
                                if (!GlobalSettings.extraTricksMode)
                                {
                                    if (currentSwipePos.x > startSwipePos.x)
                                    {
                                        if (currentSwipePos.y > startSwipePos.y)
                                        {
                                            DoTrick(TRICK_BACK_SMITH);
                                            SetJoystickPosition(JOY_NORTH_EAST);
                                        }
                                        else
                                        {
                                            DoTrick(TRICK_KROOKED_GRIND);
                                            SetJoystickPosition(JOY_SOUTH_EAST);
                                        }
                                    }
                                    else
                                    {
                                        if (currentSwipePos.y > startSwipePos.y)
                                        {
                                            DoTrick(TRICK_NOSE_BLUNT);
                                            SetJoystickPosition(JOY_NORTH_WEST);
                                        }
                                        else
                                        {
                                            DoTrick(TRICK_MANUAL);
                                            SetJoystickPosition(JOY_SOUTH_WEST);
                                        }
                                    }
                                }
                                else
                                {
                                    if (swipeAngle <= 25f)
                                    {
                                        DoTrick(TRICK_BACK_LIP);
                                        SetJoystickPosition(JOY_EAST);
                                    }
                                    else if (swipeAngle > 25f && swipeAngle <= 65f)
                                    {
                                        if (swipeGoingUp)
                                        {
                                            DoTrick(TRICK_BACK_SMITH);
                                            SetJoystickPosition(JOY_NORTH_EAST);
                                        }
                                        else
                                        {
                                            DoTrick(TRICK_KROOKED_GRIND);
                                            SetJoystickPosition(JOY_SOUTH_EAST);
                                        }
                                    }
                                    else if (swipeAngle > 65f && swipeAngle <= 115f)
                                    {
                                        if (swipeGoingUp)
                                        {
                                            DoTrick(TRICK_DARKSLIDE);
                                            SetJoystickPosition(JOY_NORTH);
                                        }
                                        else
                                        {
                                            DoTrick(TRICK_BOARDSLIDE);
                                            SetJoystickPosition(JOY_SOUTH);
                                        }
                                    }
                                    else if (swipeAngle > 115f && swipeAngle <= 155f)
                                    {
                                        if (swipeGoingUp)
                                        {
                                            DoTrick(TRICK_NOSE_BLUNT);
                                            SetJoystickPosition(JOY_NORTH_WEST);
                                        }
                                        else
                                        {
                                            DoTrick(TRICK_MANUAL);
                                            SetJoystickPosition(JOY_SOUTH_WEST);
                                        }
                                    }
                                    else if (swipeAngle > 155f && swipeAngle <= 180f)
                                    {
                                        DoTrick(TRICK_NOSE_SLIDE);
                                        SetJoystickPosition(JOY_WEST);
                                    }
                                }
                            }
                            // Any swipe that picked a trick, or left the right half, ends here, so
                            // one swipe fires at most one trick.
                            startedSwipe = false;
                            timeSinceSwipeStart = 0f;
                            swipeButtonTouchID = -1;
                        }
                    }
                    else
                    {
                        startedSwipe = false;
                        swipeButtonTouchID = -1;
                        timeSinceSwipeStart = 0f;
                    }
                }
            }
            else if (finger.phase == TouchPhase.Ended || finger.phase == TouchPhase.Canceled)
            {
                // Lifting a finger always centres the knob. If a swipe is still open and the
                // finger ends on the right half, it counts as a tap and does an ollie when
                // allowed.
                ResetJoystick();
                if (finger.fingerId == swipeButtonTouchID)
                {
                    swipeButtonTouchID = -1;
                }
                cancelCount++;
                if (finger.fingerId == trickButtonTouchID)
                {
                    trickButtonDown = true;
                }
                else if (finger.fingerId == pushButtonTouchID)
                {
                    pushButtonDown = true;
                }
                if (startedSwipe)
                {
                    if (IsSwipeArea(finger.position))
                    {
                        if (CanDoFirstLevelTrick())
                        {
                            DoTrick(TRICK_OLLIE);
                            startedSwipe = false;
                            timeSinceSwipeStart = 0f;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hit test for a GUIText. It uses the mouse in the editor, otherwise the first touch, and
    /// returns false when neither is available.
    /// </summary>
    public bool CheckHit(GUIText guiTex) {
        if (Input.touchCount > 0 || keysEnabled) {
            float hitPosX = 0;
            float hitPosY = 0;
            if (keysEnabled) {
                hitPosX = Input.mousePosition.x;
                hitPosY = Input.mousePosition.y;
            } else {
                hitPosX = Input.touches[0].position.x;
                hitPosY = Input.touches[0].position.y;
            }
            if (guiTex.HitTest(new Vector3(hitPosX, hitPosY, 0))) {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Hit test for a 3D GUI object: a ray from the main camera through the mouse position must hit
    /// this exact transform, so the object needs a collider.
    /// </summary>
    bool CheckHit(Transform buttonCheck) {   
        Vector2 touchPosition = (Vector2)Input.mousePosition;
        RaycastHit hit;
        if(Physics.Raycast(Camera.main.ScreenPointToRay((Vector3)touchPosition ),out hit))
        {
            if(hit.transform.Equals(buttonCheck))
            {
                return true;
            } 
        }
        return false;
    }

    public bool CheckHit(GUITexture guiTexture) {
        if (Input.touchCount > 0 || keysEnabled) {
            float hitPosX = 0;
            float hitPosY = 0;
            if (keysEnabled) {
                hitPosX = Input.mousePosition.x;
                hitPosY = Input.mousePosition.y;
            } else {
                hitPosX = Input.touches[0].position.x;
                hitPosY = Input.touches[0].position.y;
            }
            if (guiTexture.HitTest(new Vector3(hitPosX, hitPosY, 0))) {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Auto mode trick pick. It takes a random flip, changes it to the nollie or regular version
    /// the current grind needs (as DoTrick also does), and draws again, up to ten times, until it
    /// differs from the previous pick. After ten draws it keeps the last one.
    /// </summary>
    void DoRandomTrick()
    {
        lastRandomGrind = -1;
        int randomTrick = randomTricks[Random.Range(0, randomTricks.Length)];
        for (int i = 0; i < 10; i++)
        {
            if (currentTrick == TRICK_KROOKED_GRIND || currentTrick == TRICK_NOSE_BLUNT || currentTrick == TRICK_NOSE_SLIDE)
            {
                if (randomTrick == TRICK_KICKFLIP)
                {
                    randomTrick = TRICK_NOLLIE_FLIP;
                }
                else if (randomTrick == TRICK_POPSHUV)
                {
                    randomTrick = TRICK_NOLLIE_POPSHUV;
                }
                else if (randomTrick == TRICK_360_KICKFLIP)
                {
                    randomTrick = TRICK_NOLLIE_360_KICKFLIP;
                }
                else if (randomTrick == TRICK_360_OLLIE)
                {
                    randomTrick = TRICK_NOLLIE_360_OLLIE;
                }
                else if (randomTrick == TRICK_OLLIE)
                {
                    randomTrick = TRICK_NOLLIE;
                }
            }
            else if (currentTrick == TRICK_BACK_SMITH || currentTrick == TRICK_MANUAL || currentTrick == TRICK_DARKSLIDE || currentTrick == TRICK_BOARDSLIDE ||
                     currentTrick == TRICK_BACK_LIP)
            {
                if (randomTrick == TRICK_NOLLIE_FLIP)
                {
                    randomTrick = TRICK_KICKFLIP;
                }
                else if (randomTrick == TRICK_NOLLIE_POPSHUV)
                {
                    randomTrick = TRICK_POPSHUV;
                }
                else if (randomTrick == TRICK_NOLLIE_360_KICKFLIP)
                {
                    randomTrick = TRICK_360_KICKFLIP;
                }
                else if (randomTrick == TRICK_NOLLIE_360_OLLIE)
                {
                    randomTrick = TRICK_360_OLLIE;
                }
                else if (randomTrick == TRICK_NOLLIE)
                {
                    randomTrick = TRICK_OLLIE;
                }
            }
            if (randomTrick != lastRandomTrick)
            {
                break;
            }
            randomTrick = randomTricks[Random.Range(0, randomTricks.Length)];
        }
        DoTrick(randomTrick);
        lastRandomTrick = randomTrick;
    }

    /// <summary>
    /// Auto mode grind pick, with no repeat check. Clearing lastRandomTrick lets the next flip be
    /// anything. DoTrick ignores the grind when no grindable tile is near.
    /// </summary>
    void DoRandomGrind()
    {
        lastRandomTrick = -1;
        DoTrick(randomGrinds[Random.Range(0, randomGrinds.Length)]);
    }

    void ResetAutoModeButtons()
    {
        if (GlobalSettings.showControls)
        {
            ShowGUIPart(GUI_buttonTrickUpTransform);
            HideGUIPart(GUI_buttonTrickDownTransform);
            ShowGUIPart(GUI_buttonPushUpTransform);
            HideGUIPart(GUI_buttonPushDownTransform);
        }
    }

    /// <summary>
    /// Auto mode touch input. A touch starting on the left half pushes. One on the right half does
    /// a random flip where one is allowed and a random grind otherwise. Each pressed button image
    /// stays down for buttonDownDelay or until its finger lifts.
    /// </summary>
    void UpdateAutoModeButtons()
    {
        float touchX = 0;
        float touchY = 0;

        if (trickButtonDown)
        {
            trickButtonDownTimer += Time.deltaTime;
            if (trickButtonDownTimer > buttonDownDelay)
            {
                trickButtonDown = false;
                trickButtonDownTimer = 0f;
                if (GlobalSettings.showControls)
                {
                    ShowGUIPart(GUI_buttonTrickUpTransform);
                    HideGUIPart(GUI_buttonTrickDownTransform);
                }
                trickButtonTouchID = -1;
            }
        }
        if (pushButtonDown)
        {
            pushButtonDownTimer += Time.deltaTime;
            if (pushButtonDownTimer > buttonDownDelay)
            {
                pushButtonDown = false;
                pushButtonDownTimer = 0f;
                if (GlobalSettings.showControls)
                {
                    ShowGUIPart(GUI_buttonPushUpTransform);
                    HideGUIPart(GUI_buttonPushDownTransform);
                }
                pushButtonTouchID = -1;
            }
        }
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch finger = Input.GetTouch(i);
                touchX = finger.position.x;
                touchY = finger.position.y;
                if (finger.phase == TouchPhase.Began)
                {
                    if (IsPushArea(new Vector2(touchX, touchY)) && CanDoFirstLevelTrick() && currentMoveType != MOVE_GRINDING && currentTrick != TRICK_PUSH)
                    {
                        DoTrick(TRICK_PUSH);
                        pushButtonDownTimer = 0f;
                        pushButtonDown = true;
                        if (GlobalSettings.showControls)
                        {
                            HideGUIPart(GUI_buttonPushUpTransform);
                            ShowGUIPart(GUI_buttonPushDownTransform);
                        }
                        pushButtonTouchID = finger.fingerId;
                    }

                    if (IsSwipeArea(new Vector2(touchX, touchY)))
                    {

                        if (CanDoFirstLevelTrick())
                        {
                            DoRandomTrick();
                            trickButtonDownTimer = 0f;
                            trickButtonDown = true;
                            if (GlobalSettings.showControls)
                            {
                                HideGUIPart(GUI_buttonTrickUpTransform);
                                ShowGUIPart(GUI_buttonTrickDownTransform);
                            }
                            trickButtonTouchID = finger.fingerId;
                        }
                        else
                        {
                            DoRandomGrind();
                            trickButtonDownTimer = 0f;
                            trickButtonDown = true;
                            if (GlobalSettings.showControls)
                            {
                                HideGUIPart(GUI_buttonTrickUpTransform);
                                ShowGUIPart(GUI_buttonTrickDownTransform);
                            }
                            trickButtonTouchID = finger.fingerId;
                        }
                    }
                }
                else if (finger.phase == TouchPhase.Ended || finger.phase == TouchPhase.Canceled)
                {
                    if (finger.fingerId == trickButtonTouchID)
                    {
                        if (GlobalSettings.showControls)
                        {
                            ShowGUIPart(GUI_buttonTrickUpTransform);
                            HideGUIPart(GUI_buttonTrickDownTransform);
                        }
                    }
                    else if (finger.fingerId == pushButtonTouchID)
                    {
                        if (GlobalSettings.showControls)
                        {
                            ShowGUIPart(GUI_buttonPushUpTransform);
                            HideGUIPart(GUI_buttonPushDownTransform);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Per-frame input. The push button timer runs even during a slam, but a slam blocks every
    /// other input. The control scheme follows auto mode, and the editor adds keyboard shortcuts
    /// after it.
    /// </summary>
    void UpdateControls()
    {
        if (pushButtonDown)
        {
            pushButtonDownTimer += Time.deltaTime;
            if (pushButtonDownTimer > buttonDownDelay)
            {
                pushButtonDown = false;
                pushButtonDownTimer = 0f;
                if (GlobalSettings.showControls)
                {
                    ShowGUIPart(GUI_buttonPushUpTransform);
                    HideGUIPart(GUI_buttonPushDownTransform);
                }
                pushButtonTouchID = -1;
            }
        }

        if(currentMoveType == MOVE_SLAMMING)
        {
            return;
        }

        if (GlobalSettings.autoMode)
        {
            UpdateAutoModeButtons();
        }
        else
        {
            UpdateJoystick();
        }

        // Editor-only keys: M opens the menu, O and P change time scale by 0.1, A is the trick
        // button, S pushes, and the arrows pick fixed flips, or grinds when no flip is allowed.
        if (Application.isEditor)
        {
            if (Input.GetKeyDown(KeyCode.M))
            {
                ShowIngameMenu();
                return;
            }
            if (Input.GetKeyDown(KeyCode.O))
            {
                Time.timeScale -= .1f;
                return;
            }
            if (Input.GetKeyDown(KeyCode.P))
            {
                Time.timeScale += .1f;
                return;
            }

            if (Input.GetKeyDown(KeyCode.A))
            {
                debugACount++;
                if (CanDoFirstLevelTrick())
                {
                    if (GlobalSettings.autoMode)
                    {
                        DoRandomTrick();
                        trickButtonDown = true;
                        if (GlobalSettings.showControls)
                        {
                            HideGUIPart(GUI_buttonTrickUpTransform);
                            ShowGUIPart(GUI_buttonTrickDownTransform);
                        }                       
                    }
                    else
                        DoTrick(TRICK_OLLIE);
                }
                else
                {
                    if (GlobalSettings.autoMode)
                    {
                        DoRandomGrind();
                        trickButtonDown = true;
                        if (GlobalSettings.showControls)
                        {
                            HideGUIPart(GUI_buttonTrickUpTransform);
                            ShowGUIPart(GUI_buttonTrickDownTransform);
                        }
                    }
                    else
                       DoTrick(TRICK_5050);
                }
            }

            if (Input.GetKeyDown(KeyCode.S) && CanDoFirstLevelTrick() && 
                currentMoveType != MOVE_GRINDING && currentTrick != TRICK_PUSH)
            {
                DoTrick(TRICK_PUSH);
                pushButtonDown = true;
                if (GlobalSettings.showControls)
                {
                    HideGUIPart(GUI_buttonPushUpTransform);
                    ShowGUIPart(GUI_buttonPushDownTransform);
                }
            }
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                if (CanDoFirstLevelTrick())
                {
                    DoTrick(TRICK_360_OLLIE);
                    SetJoystickPosition(JOY_EAST);
                }
                else
                {
                    if (currentTrick != TRICK_DARKSLIDE)
                    {
                        DoTrick(TRICK_DARKSLIDE);
                        SetJoystickPosition(JOY_WEST);
                    }
                }
            }
            else if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                if (CanDoFirstLevelTrick())
                {
                    DoTrick(TRICK_360_KICKFLIP);
                    SetJoystickPosition(JOY_SOUTH_EAST);
                }
                else
                {
                    if (currentTrick != TRICK_BACK_LIP)
                    {
                        DoTrick(TRICK_BACK_LIP);
                        SetJoystickPosition(JOY_SOUTH_WEST);
                    }
                }
            }
            else if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                if (CanDoFirstLevelTrick())
                {
                    DoTrick(TRICK_POPSHUV);
                    SetJoystickPosition(JOY_SOUTH);
                }
                else
                {
                    if (currentTrick != TRICK_NOSE_SLIDE)
                    {
                        DoTrick(TRICK_NOSE_SLIDE);
                        SetJoystickPosition(JOY_SOUTH_WEST);
                    }
                }
            }
            else if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                if (CanDoFirstLevelTrick())
                {
                    DoTrick(TRICK_KICKFLIP);

                    SetJoystickPosition(JOY_NORTH_EAST);
                }
                else
                {
                    if (currentTrick != TRICK_BOARDSLIDE)
                    {
                        DoTrick(TRICK_BOARDSLIDE);
                        SetJoystickPosition(JOY_SOUTH_WEST);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears the previous combo's text and state before starting a new one, and restores the
    /// normal text colour.
    /// </summary>
    void StartTrickCombo()
    {
        FlushDisplayTricks();
        GUI_tricks3DText.renderer.material.color = guiTextColor;
        inTrickCombo = true;
    }

    /// <summary>
    /// Adds a scoring trick to the combo and scores the one before it. A grind asked for in the air
    /// waits in fillerTrickInWaiting. For example, a kickflip followed by a 5-0 requested in the
    /// air: the 5-0 is added on the first grinding frame, which adds the kickflip's 100, and the
    /// 5-0's 200 is added at landing.
    /// </summary>
    void AddTrickToCombo(int trickType)
    {
        if(trickType == TRICK_VICTORY || trickType == TRICK_PUSH_OFF)
            return;

        if(IsFillerTrick(trickType) && currentMoveType != MOVE_GRINDING)
        {
            fillerTrickInWaiting = trickType;
            return;
        }

        if(!inTrickCombo)
        {
            StartTrickCombo();
        }
        else
        {
            currentComboScore += CalculateTrickScore(currentScoringTrick);
        }

        currentScoringTrick = trickType;
        currentComboList.Add(trickType);
        RefreshTrickDisplay();
    }

    /// <summary>
    /// Base score of one trick: a flat 100 in auto mode (25 for the 50-50), otherwise a per-trick
    /// table. At least one second of air since the last trick multiplies it by 1.5 and resets that
    /// timer, for example a nollieflip after 1.2 seconds scores 525. Because of that reset it must
    /// be called exactly once per trick.
    /// </summary>
    float CalculateTrickScore(int trickType)
    {
        float score = 0f;
        if (GlobalSettings.autoMode)
        {
            if (trickType == TRICK_5050)
            {
                score = autoModeTrickScore / 4;
            }
            else
            {
                score = autoModeTrickScore;
            }
        }
        else
        {
            if (trickType == TRICK_OLLIE)
                score += 50f;
            else if (trickType == TRICK_NOLLIE)
                score += 75f;
            else if (trickType == TRICK_KICKFLIP)
                score += 100f;
            else if (trickType == TRICK_NOLLIE_FLIP)
                score += 350f;
            else if (trickType == TRICK_NOLLIE_POPSHUV)
                score += 250f;
            else if (trickType == TRICK_NOLLIE_360_KICKFLIP)
                score += 400f;
            else if (trickType == TRICK_NOLLIE_360_OLLIE)
                score += 350f;
            else if (trickType == TRICK_360_KICKFLIP)
                score += 200f;
            else if (trickType == TRICK_360_OLLIE)
                score += 250f;
            else if (trickType == TRICK_POPSHUV)
                score += 150f;
            else if (trickType == TRICK_MANUAL)
                score += 200f;
            else if (trickType == TRICK_BACK_SMITH)
                score += 200f;
            else if (trickType == TRICK_KROOKED_GRIND)
                score += 250f;
            else if (trickType == TRICK_DARKSLIDE)
                score += 250f;
            else if (trickType == TRICK_BOARDSLIDE)
                score += 250f;
            else if (trickType == TRICK_NOSE_SLIDE)
                score += 250f;
            else if (trickType == TRICK_BACK_LIP)
                score += 250f;
            else if (trickType == TRICK_NOSE_BLUNT)
                score += 350f;
            else if (trickType == TRICK_5050)
                score += 100f;
            else
            {
                Debug.Log("WHAT TRICK IS THIS:" + trickType);
            }
        }
		if (timeInAirSinceLastTrick >= bigGapHangTime)
        {
            bigTrickBonus = true;
            score *= 1.5f;
            timeInAirSinceLastTrick = 0f;
        }
        return score;
    }

    /// <summary>
    /// Closes a combo on landing: it scores the last trick, applies the combo multipliers, shows
    /// the total in the landed colour and stores the combo's string for the repeat check. The
    /// string is stored after scoring, so a combo is not compared with itself.
    /// </summary>
    void EndTrickCombo()
    {
        if(inTrickCombo)
        {
            inTrickCombo = false;
            currentComboScore += CalculateTrickScore(currentScoringTrick);
            GUI_tricks3DText.renderer.material.color = guiComboLandedColor;
            trickDisplayTimer = 0f;

            AddCurrentComboScore();
            RefreshTrickDisplay();

            string addString = ArrayListToString(currentComboList);
            comboList.Add(addString);
            currentComboList.Clear();
        }
    } 

    /// <summary>
    /// Joins the items with an underscore after each, for example trick ids 2 and 20 become
    /// "2_20_".
    /// </summary>
    string ArrayListToString(ArrayList theList)
    {
        string returnVal = string.Empty;
        for (int i = 0; i < theList.Count; i++)
        {
            returnVal = returnVal + string.Empty + theList[i] + "_";
        }
        return returnVal;
    }

    /// <summary>
    /// Applies the multipliers in order: half the trick count (at least 1), division by one plus
    /// the number of earlier identical combos, the pickup multiplier, then 1.5 for a vehicle. For
    /// example, kickflip + 50-50 = 200, multiplier 1, seen once before = 100, with a 3x pickup =
    /// 300. Four tricks would double it.
    /// </summary>
    void AddCurrentComboScore()
    {
        string tempListString = ArrayListToString(currentComboList);
        float multiVal = (float)currentComboList.Count;

        multiVal = multiVal / 2f;
        if (multiVal < 1)
            multiVal = 1f;

        float comboRepeatCount = 0f;
        for (int i = 0; i < comboList.Count; i++)
        {
            if (comboList[i].Equals(tempListString))
            {
                comboRepeatCount++;
            }
        }
        currentComboScore = currentComboScore / (comboRepeatCount + 1f);

        currentComboScore = multiVal * currentComboScore;
        if(multiVal > 1)
        {
            comboBonus = true;
            comboMultiplier = (int)multiVal;
        }

        if(tokenMultiplier > 0)
        {
            currentComboScore = tokenMultiplier * currentComboScore;
        }

        if(vehicleBonus)
        {
            currentComboScore = currentComboScore * 1.5f;
        }

        float oldScore = 0f;
        if (GlobalSettings.levelSelectMode)
        {
            oldScore = GlobalSettings.levelSelectCurrentScore;
        }
        else
        {
            oldScore = GlobalSettings.currentScore;
        }

        // In game of skate the combo score replaces the player's score (only while
        // locationSkateCount is 1 or 2); it is not added.
        if (GlobalSettings.gameOfSkateMode)
        {
            if (GlobalSettings.locationSkateCount == 1 || GlobalSettings.locationSkateCount == 2)
            {
                if (GlobalSettings.isBlueSkater)
                {
                    GlobalSettings.currentScoreSkatePlayer1 = (int)currentComboScore;
                }
                else
                {
                    GlobalSettings.currentScoreSkatePlayer2 = (int)currentComboScore;
                }
            }
        }
        else if (GlobalSettings.levelSelectMode)
        {
            GlobalSettings.levelSelectCurrentScore += (int)currentComboScore;

            // Compares how many 30000 steps the score had reached before and after the combo, and
            // grants one life when the count rises.
            int oldExtraLifeCount = (int)(oldScore / extraLifeScore);
            int newExtraLifeCount = (int)(GlobalSettings.levelSelectCurrentScore / extraLifeScore);
            if (oldExtraLifeCount < newExtraLifeCount)
            {
                AddLife();
            }
        }
        else
        {
            GlobalSettings.currentScore += (int)currentComboScore;

            int oldExtraLifeCount = (int)(oldScore / extraLifeScore);
            int newExtraLifeCount = (int)(GlobalSettings.currentScore / extraLifeScore);
            if (oldExtraLifeCount < newExtraLifeCount)
            {
                AddLife();
            }
        }
        UpdateCurrentScore();
    }

    /// <summary>
    /// Updates the score text and stars. Game of skate shows letters instead. The level select
    /// display shows the run total and the normal display shows only this level's score. Both pick
    /// one of nine star images from the level score as a fraction of the target, in eighths; for
    /// example 0.3 shows star 3.
    /// </summary>
    void UpdateCurrentScore()
    {
        if (GlobalSettings.gameOfSkateMode)
        {
            if (GlobalSettings.isBlueSkater)
            {
                scoreTextMesh.text = "LETTERS:\n" + GlobalSettings.GetPlayerLetters(1);
            }
            else
            {
                scoreTextMesh.text = "LETTERS:\n " + GlobalSettings.GetPlayerLetters(2);
            }
        }
        else
        {
            float levelScore = 0f;
            float scoreForThreeStars = 0f;
            if (GlobalSettings.levelSelectMode)
            {
                levelScore = ((int)GlobalSettings.levelSelectCurrentScore) - GlobalSettings.levelSelectLevelStartScore;
                scoreForThreeStars = GlobalSettings.levelScoresToBeat[GlobalSettings.levelSelectCurrentLevelNumber - 1];
                scoreTextMesh.text = string.Empty + GlobalSettings.levelSelectCurrentScore;
            }
            else
            {
                levelScore = ((int)GlobalSettings.currentScore) - GlobalSettings.levelStartScore;
                scoreForThreeStars = GlobalSettings.levelScoresToBeat[GlobalSettings.currentLevelNumber - 1];
                scoreTextMesh.text = string.Empty + levelScore;
            }

            float percentageOfThreeStars = levelScore / scoreForThreeStars;

            HideGUIPart(GUI_star1);
            HideGUIPart(GUI_star2);
            HideGUIPart(GUI_star3);
            HideGUIPart(GUI_star4);
            HideGUIPart(GUI_star5);
            HideGUIPart(GUI_star6);
            HideGUIPart(GUI_star7);
            HideGUIPart(GUI_star8);
            HideGUIPart(GUI_star9);

            if (!GlobalSettings.gameOfSkateMode)
            {
                if (percentageOfThreeStars < 1f / 8f)
                {
                    ShowGUIPart(GUI_star1);
                }
                else if (percentageOfThreeStars < 2f / 8f)
                {
                    ShowGUIPart(GUI_star2);
                }
                else if (percentageOfThreeStars < 3f / 8f)
                {
                    ShowGUIPart(GUI_star3);
                }
                else if (percentageOfThreeStars < 4f / 8f)
                {
                    ShowGUIPart(GUI_star4);
                }
                else if (percentageOfThreeStars < 5f / 8f)
                {
                    ShowGUIPart(GUI_star5);
                }
                else if (percentageOfThreeStars < 6f / 8f)
                {
                    ShowGUIPart(GUI_star6);
                }
                else if (percentageOfThreeStars < 7f / 8f)
                {
                    ShowGUIPart(GUI_star7);
                }
                else if (percentageOfThreeStars < 1f)
                {
                    ShowGUIPart(GUI_star8);
                }
                else
                {
                    ShowGUIPart(GUI_star9);
                }
            }
        }
    }

    /// <summary>
    /// Builds the combo text: " + name" for each trick, a line break after every second one, BOOST
    /// in place of the ollie that a boost starts, and a points line once the combo is closed.
    /// </summary>
    void RefreshTrickDisplay()
    {
        int lineCount = 0;
        tricksDisplayText = string.Empty;
        for (int i = 0; i < currentComboList.Count; i++)
        {
            int curIndex = (int)currentComboList[i];
            tricksDisplayText += " + ";
            if (curIndex == TRICK_OLLIE && boostingCombo)
            {
                 tricksDisplayText += "BOOST";
            } else
            {
                tricksDisplayText += trickDescriptions[curIndex];
            }
            
            lineCount++;
            if (lineCount % 2 == 0)
            {
                tricksDisplayText += "\n";
            }
        }


        if (comboBonus)
        {
            comboBonus = false;
            comboMultiplier = 0;

            lineCount++;
            if(lineCount % 2 == 0)
            {
                tricksDisplayText += " OUT. ";
            }
        }

        if(!inTrickCombo)
        {
            if (!tricksDisplayText.EndsWith("\n"))
            {
                tricksDisplayText += "\n";

            }
            tricksDisplayText += "   " + (int)currentComboScore + " pts";
        }

        tricksTextMesh.text = tricksDisplayText;
    }

    /// <summary>
    /// While a combo runs, air time counts up (and resets on grinds), and a waiting grind trick
    /// joins the combo once grinding starts. After the combo ends, the text stays for
    /// trickDisplayDelay and is then cleared.
    /// </summary>
    void UpdateTrickDisplay()
    {
        if(inTrickCombo)
        {
            if (currentMoveType != MOVE_GRINDING)
            {
                timeInAirSinceLastTrick += currentDelta;
            } else
            {
                timeInAirSinceLastTrick = 0f;
            }
            

            if (fillerTrickInWaiting != TRICK_NONE)
            {
                if (currentMoveType == MOVE_GRINDING)
                {
                    AddTrickToCombo(fillerTrickInWaiting);
                    fillerTrickInWaiting = TRICK_NONE;
                }
            }
        }
        else
        {
            trickDisplayTimer += currentDelta;
            if(trickDisplayTimer >= trickDisplayDelay)
            {
                trickDisplayTimer = 0f;
                FlushDisplayTricks();
            }
        }
    }

    /// <summary>
    /// Bail: the text turns red with " - BAILED!" appended and the combo is thrown away without
    /// scoring. Since inTrickCombo is cleared, UpdateTrickDisplay clears the text after a second.
    /// </summary>
    void CancelCombo()
    {
        GUI_tricks3DText.renderer.material.color = guiComboFailedColor;
        tricksTextMesh.text += " - BAILED!";
        tricksDisplayText = string.Empty;
        
        boostingCombo = false;

        currentComboList.Clear();
        inTrickCombo = false;
        fillerTrickInWaiting = TRICK_NONE;
        timeInAirSinceLastTrick = 0f;
        currentComboScore = 0f;
        bigTrickBonus = false;
        vehicleBonus = false;
        tokenBonus = false;
        comboBonus = false;
        comboMultiplier = 0;
        tokenMultiplier = 0;
        trickDisplayTimer = 0f;
        currentScoringTrick = TRICK_NONE;
    }

    /// <summary>
    /// Clears the trick text and all combo state. boostingCombo survives while still boosting, so
    /// the boost ollie keeps its BOOST label after a flush.
    /// </summary>
    void FlushDisplayTricks()
    {       
        tricksDisplayText = string.Empty;
        tricksTextMesh.text = string.Empty;

        if(!boosting)
        {
            boostingCombo = false;
        }

        currentComboList.Clear();
        inTrickCombo = false;
        fillerTrickInWaiting = TRICK_NONE;
        timeInAirSinceLastTrick = 0f;
        currentComboScore = 0f;
        bigTrickBonus = false;
        vehicleBonus = false;
        tokenBonus = false;
        comboBonus = false;
        trickDisplayTimer = 0f;
        comboMultiplier = 0;
        tokenMultiplier = 0;
        currentScoringTrick = TRICK_NONE;
    }

    void UpdateTimer()
    {
    }

    /// <summary>
    /// The tile decides whether its angle applies at the skater's position; if it does not, the
    /// skater eases back to level.
    /// </summary>
    void UpdateRotation(Tile currentTile)
    {
        
        if (currentTile.ApplyRotation(theSkater))
        {
            UpdateRotation(currentTile.GetTargetRotation(),currentTile.GetTileID());
        }
        else
        {
            UpdateRotation(0f,currentTile.GetTileID());
        }
    }

    float skaterSlopeYOffset = 0;
    /// <summary>
    /// Rotates the skater toward the tile angle and works out the drawing offset for the tilt. A
    /// slam spins the skater 1000 degrees per second instead.
    /// </summary>
    void UpdateRotation(float rotationAmount, int tileID)
    {
        Quaternion targetRot = theSkater.rotation;
        bool rotate = false;

        if (currentMoveType == MOVE_SLAMMING)
        {
            theSkater.Rotate(new Vector3(0, 0, 1000f * currentDelta));
            return;
        }

        if (tileID != 0)
        {
            if (rotationAmount > 0f)
            {
                targetRot = Quaternion.Euler(new Vector3(0, 0, -rotationAmount));
                rotate = true;
            }
            else if (rotationAmount < 0f)
            {
                targetRot = Quaternion.Euler(new Vector3(0, 0, -rotationAmount));
                rotate = true;
            
            }
            else if (rotationAmount == 0f)
            {
                targetRot = Quaternion.Euler(new Vector3(0, 0, 0));
                rotate = true;
            
            }
        }
        else
        {
            targetRot = Quaternion.Euler(new Vector3(0, 0, 0));
            rotate = true;
        }

        if (rotate)
        {
            // Eases toward the target by currentDelta × 17 of the gap per frame, about a third of
            // it at 0.02 seconds. Angles within 0.1 degree of level snap to exactly 0.
            theSkater.rotation = Quaternion.Slerp(theSkater.rotation, targetRot, currentDelta * 17);
            float zAngle = theSkater.rotation.eulerAngles.z;
            bool slopeSet = false;

            if (zAngle >= 0f && zAngle <= .1f)
            {
                theSkater.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                zAngle = 0f;
            }
            else if (zAngle >= 359.9f && zAngle <= 360f)
            {
                theSkater.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                zAngle = 0f;
            }

            // eulerAngles.z is in [0, 360), so a tilt one way reads 0 to 26 and the other way 334
            // to 360. Within 26 degrees the offset grows linearly up to Tile.collisionBuffer; 13
            // degrees gives half of it. Any other angle gives 0.
            if (zAngle > 0f && zAngle <= 26f)
            {
                skaterSlopeYOffset = (zAngle / 26f) * Tile.collisionBuffer;
                slopeSet = true;
            }
            else if (zAngle >= 334f && zAngle <= 360f)
            {
                zAngle = 360f - zAngle;
                skaterSlopeYOffset = (zAngle / 26f) * Tile.collisionBuffer;
                slopeSet = true;
            }

            if (!slopeSet)
            {
                skaterSlopeYOffset = 0f;
            }
        }
        else
        {
            skaterSlopeYOffset = 0f;
        }
    }

    /// <summary>
    /// Map cell of the point used to find the current tile: half a skater width right of the
    /// position, and half a skater height plus half a tile lower. Rows count downward, so y = -10
    /// with tileHeight 4 gives -2.5, truncated to -2 and negated to row 2.
    /// </summary>
    Vector2 GetCurrentTileIndex() {
        float skaterX = theSkater.position.x + (GlobalSettings.skaterWidth / 2);
        float skaterY = theSkater.position.y - (GlobalSettings.skaterHeight / 2) - (GlobalSettings.tileHeight / 2);

        int xIndex = (int)(skaterX / tileWidth);
        int yIndex = ((int)(skaterY / tileHeight)) * -1;
        return new Vector2(xIndex, yIndex);
    }

    /// <summary>
    /// Map cell of any world point, using the same truncation and row flip as GetCurrentTileIndex
    /// but without its offsets.
    /// </summary>
    Vector2 GetTileIndexByCoords(float xp, float yp)
    {
        int xIndex = (int)(xp / tileWidth);
        int yIndex = ((int)(yp / tileHeight)) * -1;
        return new Vector2(xIndex, yIndex);
    }

    /// <summary>
    /// World position for standing on a map cell, used for checkpoints: x × tileWidth, and the
    /// cell's top shifted up half a skater height and down by the collision buffer.
    /// </summary>
    Vector2 GetTilePositionFromXY(float xp, float yp)
    {
        float xPos = xp * tileWidth;
        float yPos = ((yp * tileHeight * -1f) + (GlobalSettings.skaterHeight / 2) - Tile.collisionBuffer);
        return new Vector2(xPos, yPos);
    }

    Tile FindCurrentTile()
    {
        Vector2 indices = GetCurrentTileIndex();
        int xPos = (int)indices.x;
        int yPos = (int)indices.y;
        return GetTileAtIndex(xPos, yPos, true);
    }

    /// <summary>
    /// Tile at a map cell. Outside the map, empty cells and collected pickups (value 0 or less)
    /// return null. Values 27 to 31 return null and, when checkSlams is set, start a slam. The
    /// returned Tile is shared by every cell with the same value, so its tilePos is overwritten on
    /// each lookup and belongs to the most recent cell looked up.
    /// </summary>
    Tile GetTileAtIndex(int xPos, int yPos, bool checkSlams)
    {
        int targetX = xPos;
        int targetY = yPos;
        if (targetX >= levelSetupScript.levelMap.GetLength(1) || targetX < 0)
        {
            return null;
        }
        if (targetY >= levelSetupScript.levelMap.GetLength(0) || targetY < 0)
        {
            return null;
        }
        int tileNumber = levelSetupScript.levelMap[targetY, targetX];
        if(tileNumber <= 0)
        {
            return null;
        }
        if(tileNumber == 27 || tileNumber == 28 || tileNumber == 29 || tileNumber == 30 || tileNumber == 31)
        {
            if (checkSlams)
            {
                if (currentMoveType != MOVE_SLAMMING)
                {
                    OnSlamStart();
                }
            }
            return null;
        }
        if (tileMappings[tileNumber] != null)
        {
            tileMappings[tileNumber].tilePos = new Vector3(tileWidth * targetX,
                tileHeight * targetY * -1f, tileZPos);
        }
        return tileMappings[tileNumber];
    }

    /// <summary>
    /// True while an air trick, victory or push-off is in progress. No trick, push, landing and
    /// grind tricks do not count, so new tricks may start over them.
    /// </summary>
    bool IsTricking()
    {
        if(currentTrick == TRICK_NONE)
        {
            return false;
        }
        else if(currentTrick == TRICK_PUSH)
        {
            return false;
        }
        else if (currentTrick == TRICK_LAND_SOFT || currentTrick == TRICK_LAND_HARD)
        {
            return false;
        }
        else if (IsFillerTrick(currentTrick))
        {
            return false;
        }
        else if(currentMoveType == MOVE_FALLING || currentMoveType == MOVE_JUMPING)
        {
            return true;
        }
        return true;
    }

    /// <summary>
    /// The nine grind tricks. AddTrickToCombo holds them back until grinding begins, and a pause in
    /// DoTrick links them into air tricks.
    /// </summary>
    bool IsFillerTrick(int trickType)
    {
        if(trickType == TRICK_MANUAL || trickType == TRICK_KROOKED_GRIND || 
            trickType == TRICK_NOSE_BLUNT || trickType == TRICK_BACK_SMITH || 
            trickType == TRICK_5050 || trickType == TRICK_BACK_LIP || 
            trickType == TRICK_DARKSLIDE || trickType == TRICK_BOARDSLIDE ||
            trickType == TRICK_NOSE_SLIDE)
            {
                return true;
            }

            return false;
    }

    /// <summary>
    /// True when grinding is possible now or soon: the current tile is grindable, or one of ten
    /// cells up to three rows down and three columns ahead is. Slam cells are not triggered by
    /// these lookups.
    /// </summary>
    bool IsInRangeOfGrindableTile()
    {
        if (currentMoveType == MOVE_SLAMMING)
            return false;

        if (currTile != null && currTile.IsGrind(theSkater))
        {
            return true;
        }

        Vector2 currTileCoords = GetCurrentTileIndex();
        rangeTiles[0] = GetTileAtIndex((int)currTileCoords.x, (int)currTileCoords.y + 1, false);
        rangeTiles[1] = GetTileAtIndex((int)currTileCoords.x, (int)currTileCoords.y + 2, false);
        rangeTiles[2] = GetTileAtIndex((int)currTileCoords.x, (int)currTileCoords.y + 3, false);
        rangeTiles[3] = GetTileAtIndex((int)currTileCoords.x + 1, (int)currTileCoords.y, false);
        rangeTiles[4] = GetTileAtIndex((int)currTileCoords.x + 1, (int)currTileCoords.y + 1, false);
        rangeTiles[5] = GetTileAtIndex((int)currTileCoords.x + 1, (int)currTileCoords.y + 2, false);
        rangeTiles[6] = GetTileAtIndex((int)currTileCoords.x + 2, (int)currTileCoords.y + 2, false);
        rangeTiles[7] = GetTileAtIndex((int)currTileCoords.x + 2, (int)currTileCoords.y + 3, false);
        rangeTiles[8] = GetTileAtIndex((int)currTileCoords.x + 3, (int)currTileCoords.y + 2, false);
        rangeTiles[9] = GetTileAtIndex((int)currTileCoords.x + 3, (int)currTileCoords.y + 3, false);

        for (int i = 0; i < rangeTiles.Length; i++)
        {
            if(rangeTiles[i] != null && rangeTiles[i].IsGrind(theSkater))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Central trick entry. It drops grinds that have nothing in range, changes flips to the stance
    /// the current grind leaves in, and then decides by the current trick whether the new one may
    /// replace it. A trick that replaces it and scores sets the grind depth and joins the combo.
    /// </summary>
    void DoTrick(int trickType)
    {
        if(IsGrindTrick(trickType) && !IsInRangeOfGrindableTile())
        {
            return;
        }


        bool trickAdded = false;
        // Grinds that leave nose first turn regular flips into nollie versions, and the other
        // grinds turn nollie flips into regular ones. For example, a kickflip asked for from
        // krooks becomes a nollieflip.
        if(currentTrick == TRICK_KROOKED_GRIND || currentTrick == TRICK_NOSE_BLUNT ||
            currentTrick == TRICK_NOSE_SLIDE)
        {
            if(trickType == TRICK_KICKFLIP)
            {
                trickType = TRICK_NOLLIE_FLIP;
            } 
            else if(trickType == TRICK_POPSHUV)
            {
                trickType = TRICK_NOLLIE_POPSHUV;
            } 
            else if(trickType == TRICK_360_KICKFLIP)
            {
                trickType = TRICK_NOLLIE_360_KICKFLIP;
            } 
            else if(trickType == TRICK_360_OLLIE)
            {
                trickType = TRICK_NOLLIE_360_OLLIE;
            } 
            else if(trickType == TRICK_OLLIE)
            {
                trickType = TRICK_NOLLIE;
            }
        }
        else if(currentTrick == TRICK_BACK_SMITH || currentTrick == TRICK_MANUAL ||
                currentTrick == TRICK_DARKSLIDE || currentTrick == TRICK_BOARDSLIDE ||
                    currentTrick == TRICK_BACK_LIP)
        {
            if(trickType == TRICK_NOLLIE_FLIP)
            {
                trickType = TRICK_KICKFLIP;
            } 
            else if(trickType == TRICK_NOLLIE_POPSHUV)
            {
                trickType = TRICK_POPSHUV;
            }
            else if(trickType == TRICK_NOLLIE_360_KICKFLIP)
            {
                trickType = TRICK_360_KICKFLIP;
            }
            else if(trickType == TRICK_NOLLIE_360_OLLIE)
            {
                trickType = TRICK_360_OLLIE;
            } 
            else if(trickType == TRICK_NOLLIE)
            {
                trickType = TRICK_OLLIE;
            }
        }

        // From an air trick, only a grind can follow, and only once the animation has reached the
        // linking frame: a 5-0 asked for at kickflip frame 10 replaces it, but at frame 5 it is
        // ignored.
        if (currentTrick == TRICK_KICKFLIP)
        {
            if (currentFrame >= kickflipComboFrame && IsFillerTrick(trickType))
            {
                prevTrick = currentTrick;
                TrickFinished();
                currentTrick = trickType;
                if(!IsNonScoringTrick(trickType))
                    trickAdded = true;
            }
        }
        else if (currentTrick == TRICK_OLLIE)
        {
            if (currentFrame >= ollieComboFrame && IsFillerTrick(trickType))
            {
                prevTrick = currentTrick;
                TrickFinished();
                currentTrick = trickType;
                if (!IsNonScoringTrick(trickType))
                    trickAdded = true;
            }
        }
        else if (currentTrick == TRICK_NOLLIE_FLIP)
        {
            if(currentFrame >= nollieFlipComboFrame && IsFillerTrick(trickType))
            {
                prevTrick = currentTrick;
                TrickFinished();
                currentTrick = trickType;

                if (!IsNonScoringTrick(trickType))
                    trickAdded = true;
            }
        }
        else if (currentTrick == TRICK_POPSHUV)
        {
            if (currentFrame >= popShuvComboFrame && IsFillerTrick(trickType))
            {
                prevTrick = currentTrick;
                TrickFinished();
                currentTrick = trickType;

                if (!IsNonScoringTrick(trickType))
                    trickAdded = true;
            }
        }
        else if (currentTrick == TRICK_NOLLIE_POPSHUV)
        {
            if (currentFrame >= nolliePopshuvComboFrame && IsFillerTrick(trickType))
            {
                prevTrick = currentTrick;
                TrickFinished();
                currentTrick = trickType;

                if (!IsNonScoringTrick(trickType))
                    trickAdded = true;
            }
        }
        else if (currentTrick == TRICK_360_KICKFLIP)
        {
            if (currentFrame >= threeSixtyKickflipComboFrame && IsFillerTrick(trickType))
            {
                prevTrick = currentTrick;
                TrickFinished();
                currentTrick = trickType;

                if (!IsNonScoringTrick(trickType))
                    trickAdded = true;
            }
        }
        else if (currentTrick == TRICK_NOLLIE_360_KICKFLIP)
        {
            if (currentFrame >= nollie360KickflipComboFrame && IsFillerTrick(trickType))
            {
                prevTrick = currentTrick;
                TrickFinished();
                currentTrick = trickType;

                if (!IsNonScoringTrick(trickType))
                    trickAdded = true;
            }
        }
        else if (currentTrick == TRICK_360_OLLIE)
        {
            if (currentFrame >= threeSixtyOllieComboFrame && IsFillerTrick(trickType))
            {
                prevTrick = currentTrick;
                TrickFinished();
                currentTrick = trickType;

                if (!IsNonScoringTrick(trickType))
                    trickAdded = true;
            }
        }
        else if (currentTrick == TRICK_NOLLIE_360_OLLIE)
        {
            if (currentFrame >= nollie360OllieComboFrame && IsFillerTrick(trickType))
            {
                prevTrick = currentTrick;
                TrickFinished();
                currentTrick = trickType;

                if (!IsNonScoringTrick(trickType))
                    trickAdded = true;
            }
        }
        else if (currentTrick == TRICK_PUSH)
        {
            if(!IsGrindTrick(trickType))
            {
                if (currentFrame >= pushComboFrame || trickType != TRICK_PUSH)
                {
                    prevTrick = currentTrick;
                    TrickFinished();
                    currentTrick = trickType;

                    if (!IsNonScoringTrick(trickType))
                        trickAdded = true;
                }
            }
        }
        else if (currentTrick == TRICK_LAND_HARD)
        {
            if (trickType != TRICK_NONE)
            {
                prevTrick = TRICK_NONE;
                TrickFinished();
                currentTrick = trickType;

                if (!IsNonScoringTrick(trickType))
                    trickAdded = true;
            }
        }
        else if (!IsTricking() && currentTrick != trickType)
        {
            prevTrick = currentTrick;
            TrickFinished();
            currentTrick = trickType;

            if (!IsNonScoringTrick(trickType))
            {
                trickAdded = true;
                trickBufferAllowed = false;
            }

        }

        // Collision is first checked at normal grind depth, and then the depth is set for the new
        // trick, so ledge grinds sit at their own depth.
        if (trickAdded)
        {
            Tile.grindDepth = Tile.normalGrindDepth;
            if (currTile != null)
            {
                currTile.CheckCollision(theSkater);
            }
            if (trickType == TRICK_BACK_SMITH)
            {
                Tile.grindDepth = Tile.ledgeSmithGrindDepth;
            }
            else if (trickType == TRICK_BOARDSLIDE || trickType == TRICK_BACK_LIP || trickType == TRICK_DARKSLIDE)
            {
                Tile.grindDepth = Tile.ledgeBoardSlideGrindDepth;
            }
            else if (trickType == TRICK_NOSE_SLIDE)
            {
                Tile.grindDepth = Tile.ledgeNoseSlideGrindDepth;
            }
            else
            {
                Tile.grindDepth = Tile.ledgeGrindDepth;
            }
            AddTrickToCombo(trickType);
            lastTrickTime = Time.time;
        }
    }

    /// <summary>
    /// Tricks that never enter the combo or score: landings, push and push-off.
    /// </summary>
    bool IsNonScoringTrick(int trickType)
    {
        if (trickType == TRICK_LAND_SOFT || trickType == TRICK_LAND_HARD ||
            trickType == TRICK_PUSH || trickType == TRICK_PUSH_OFF)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Clears the current trick and rewinds the frame index, so the next trick's animation starts
    /// at frame 0.
    /// </summary>
    void TrickFinished()
    {
        currentFrame = 0;
        currentTrick = TRICK_NONE;
    }

    bool IsGrindTrick(int trickType)
    {
        if (trickType == TRICK_KROOKED_GRIND || trickType == TRICK_NOSE_BLUNT || trickType == TRICK_BACK_SMITH ||
            trickType == TRICK_MANUAL || trickType == TRICK_BACK_LIP || trickType == TRICK_NOSE_SLIDE ||
            trickType == TRICK_BOARDSLIDE || trickType == TRICK_DARKSLIDE || trickType == TRICK_5050)
            {
                return true;
            }
        return false;
    }

    /// <summary>
    /// Plays a frame list once, one frame per frameDelay. Index 1 starts the push speed boost.
    /// After the last frame the trick is cleared and the index ends at 1, which the next DoTrick
    /// resets.
    /// </summary>
    void UpdatePushTrick(int[] trickFrames)
    {
        frameTimer += currentDelta;
        if (frameTimer >= frameDelay)
        {
            frameTimer = 0;
            if (currentFrame == 1)
            {
                OnPushStart();
            }

            if (currentFrame >= trickFrames.Length)
            {
                TrickFinished();
                SetSkaterFrame(0);
            }
            else
            {
                SetSkaterFrame(trickFrames[currentFrame]);
            }
            currentFrame++;
        }
    }

    /// <summary>
    /// Plays a landing list once and then clears the trick, which returns the sprite to frame 0.
    /// </summary>
    void UpdateLandTrick(int[] trickFrames)
    {
        frameTimer += currentDelta;
        if (frameTimer >= frameDelay)
        {
            frameTimer = 0;
            if (currentFrame >= trickFrames.Length)
            {
                TrickFinished();
                SetSkaterFrame(0);
            }
            else
            {
                SetSkaterFrame(trickFrames[currentFrame]);
            }
            currentFrame++;
        }
    }

    /// <summary>
    /// Plays an air trick's frames once. When the index reaches contactFrame, OnJumpStart gives the
    /// vertical pop at that moment of the animation.
    /// </summary>
    void UpdateJumpTrick(int[] trickFrames, int contactFrame)
    {
        frameTimer += currentDelta;

        if (frameTimer >= frameDelay)
        {
            frameTimer = 0;
            if (currentFrame == contactFrame)
            {
                OnJumpStart();
            }

            if (currentFrame >= trickFrames.Length)
            {
                TrickFinished();
                SetSkaterFrame(0);
            }
            else
            {
                SetSkaterFrame(trickFrames[currentFrame]);
            }
            currentFrame++;
        }
    }

    /// <summary>
    /// Plays a grind's frames once and then holds the last one. For example, back lip shows cell 20
    /// and then stays on 21 until the trick changes.
    /// </summary>
    void UpdateLinkTrick(int[] trickFrames)
    {
        frameTimer += currentDelta;
        if (frameTimer >= frameDelay)
        {
            frameTimer = 0;
            SetSkaterFrame(trickFrames[currentFrame]);
            currentFrame++;

            if (currentFrame >= trickFrames.Length)
            {
                currentFrame = trickFrames.Length - 1;
            }
        }
    }
    
    /// <summary>
    /// Chooses the frame player for the current trick: air tricks play once and pop, grinds hold
    /// their last frame, push-type lists play once, and no trick shows frame 0.
    /// </summary>
    void UpdateSkaterFrames()
    {
        if (currentTrick == TRICK_KICKFLIP)
        {
            UpdateJumpTrick(kickflipFrames, contactFrameNumber);
        }
        else if (currentTrick == TRICK_NOLLIE_FLIP)
        {
            UpdateJumpTrick(nollieFlipFrames,contactFrameNumber);
        }
        else if (currentTrick == TRICK_NOLLIE_POPSHUV)
        {
            UpdateJumpTrick(nolliePopshuvitFrames, contactFrameNumber);
        }
        else if (currentTrick == TRICK_NOLLIE_360_KICKFLIP)
        {
            UpdateJumpTrick(nollieThreeSixtyFlipFrames, contactFrameNumber);
        }
        else if (currentTrick == TRICK_NOLLIE_360_OLLIE)
        {
            UpdateJumpTrick(nollieThreeSixtyOllieFrames, contactFrameNumber);
        }
        else if (currentTrick == TRICK_360_OLLIE)
        {
            UpdateJumpTrick(threeSixtyOllieFrames, contactFrameNumber);
        }
        else if (currentTrick == TRICK_POPSHUV)
        {
            UpdateJumpTrick(popshuvitFrames, contactFrameNumber);
        }
        else if (currentTrick == TRICK_360_KICKFLIP)
        {
            UpdateJumpTrick(threeSixtyKickflipFrames, contactFrameNumber);
        }
        else if (currentTrick == TRICK_OLLIE)
        {
            UpdateJumpTrick(ollieFrames, contactFrameNumber);
        }
        else if (currentTrick == TRICK_NOLLIE)
        {
            UpdateJumpTrick(nollieFrames,contactFrameNumber);
        }
        else if (currentTrick == TRICK_NOSE_BLUNT)
        {
            UpdateLinkTrick(bluntFrames);
        }
        else if (currentTrick == TRICK_BACK_SMITH)
        {
            UpdateLinkTrick(backSmithFrames);
        }
        else if (currentTrick == TRICK_MANUAL)
        {
            UpdateLinkTrick(fiveOFrames);
        }
        else if (currentTrick == TRICK_5050)
        {
            UpdateLinkTrick(fiftyFiftyFrames);
        }
        else if (currentTrick == TRICK_KROOKED_GRIND)
        {
            UpdateLinkTrick(krookedGrindFrames);
        }
        else if (currentTrick == TRICK_BACK_LIP)
        {
            UpdateLinkTrick(backLipFrames);
        }
        else if (currentTrick == TRICK_BOARDSLIDE)
        {
            UpdateLinkTrick(boardslideFrames);
        }
        else if (currentTrick == TRICK_DARKSLIDE)
        {
            UpdateLinkTrick(darkSlideFrames);
        }
        else if (currentTrick == TRICK_NOSE_SLIDE)
        {
            UpdateLinkTrick(noseSlideFrames);
        }
        else if (currentTrick == TRICK_PUSH)
        {
            UpdatePushTrick(pushFrames);
        }
        else if (currentTrick == TRICK_VICTORY)
        {
            UpdatePushTrick(victoryFrames);
        }
        else if (currentTrick == TRICK_PUSH_OFF)
        {
            UpdatePushTrick(pushOffFrames);
            // The board drops on the fifth push-off tick; standingStill makes this happen once.
            if (currentFrame == pushOffStartFrame && standingStill)
            {
                DropBoardAndTakeOff();
            }
        }
        else if (currentTrick == TRICK_LAND_SOFT)
        {
            UpdateLandTrick(landSoftFrames);
        }
        else if (currentTrick == TRICK_LAND_HARD)
        {
            UpdateLandTrick(landHardFrames);
        }
        else
        {
            SetSkaterFrame(0);
        }
    }

    /// <summary>
    /// Shows one cell of the sprite sheet, counted row by row from the top-left, 11 cells per row.
    /// Texture v runs from the bottom, so the offset is flipped. For example, cell 28 is column 6,
    /// row 2, offset (6 × fraction, 1 - 3 × fraction).
    /// </summary>
    void SetSkaterFrame(int newFrame)
    {
        int xFrame = 0;
        if (newFrame >= framesAcross)
        {
            xFrame = newFrame % framesAcross;
        }
        else
        {
            xFrame = newFrame;
        }
        int yFrame = newFrame / framesAcross;
        float xOffset = xFrame * frameFraction;
        float yOffset = yFrame * frameFraction;
        skaterFrames.mainTextureOffset = new Vector2(xOffset, 1f - frameFraction - yOffset);
        skaterFrames.mainTextureScale = new Vector2(frameFraction, frameFraction);
    }

    void StopSound(GameObject soundSource)
    {
        soundSource.audio.Stop();
    }

    /// <summary>
    /// Scales each clip's volume by the sound setting in percent, for example 0.8 at 50 percent
    /// becomes 0.4. It multiplies the current volume, so it runs once per scene, from Start.
    /// </summary>
    void SetAllSoundVolumes()
    {
        float soundVol = (float)GlobalSettings.soundVolume /100f;
        soundToken.audio.volume = soundToken.audio.volume * soundVol;
        soundAchievement.audio.volume = soundAchievement.audio.volume * soundVol;
        soundBoost.audio.volume = soundBoost.audio.volume * soundVol;
        soundCheckPoint.audio.volume = soundCheckPoint.audio.volume * soundVol;
        soundExtraLife.audio.volume = soundExtraLife.audio.volume * soundVol;
        soundRolling.audio.volume = soundRolling.audio.volume * soundVol;
        soundOllieHit.audio.volume = soundOllieHit.audio.volume * soundVol;
        soundRailHit.audio.volume = soundRailHit.audio.volume * soundVol;
        soundCarHorn.audio.volume = soundCarHorn.audio.volume * soundVol;
        soundRailGrind.audio.volume = soundRailGrind.audio.volume * soundVol;
        soundLedgeGrind.audio.volume = soundLedgeGrind.audio.volume * soundVol;
        soundLand.audio.volume = soundLand.audio.volume * soundVol;
        soundSlam.audio.volume = soundSlam.audio.volume * soundVol;
        soundAir.audio.volume = soundAir.audio.volume * soundVol;
    }

    /// <summary>
    /// Stops only the four looping sounds; one-shot sounds play out.
    /// </summary>
    void StopAllSounds()
    {
        StopSound(soundRolling);
        StopSound(soundRailGrind);
        StopSound(soundLedgeGrind);
        StopSound(soundAir);
    }

    /// <summary>
    /// Returns the level to a ready-to-start state after a slam or continue. The skater position is
    /// left as the caller set it, and the camera goes back to its start position. It clears motion,
    /// input, combo state and the repeat history, sets the standing pose, and clears gameStarted so
    /// Update pushes off again.
    /// </summary>
    void ResetGame()
    {
        OnStartReady();

        ResetJoystick();
        theSkater.rotation = Quaternion.Euler(0, 0, 0);
        mainCamera.position = cameraStartPos;
        forwardBoost = false;
        downSlopeLock = false;
        upSlopeLock = false;
        boosting = false;
        currentTrick = TRICK_NONE;
        moveVector.y = 0;
        moveVector.x = 0;
        slamTimer = 0f;
        gameOverTimer = 0f;
        readyTimer = 0f;
        finishTimer = 0f;
        if (GlobalSettings.autoMode)
        {
            if (GlobalSettings.showControls)
            {
                ShowGUIPart(GUI_buttonTrickUpTransform);
                HideGUIPart(GUI_buttonTrickDownTransform);
            }
        }
        if (GlobalSettings.showControls)
        {
            ShowGUIPart(GUI_buttonPushUpTransform);
            HideGUIPart(GUI_buttonPushDownTransform);
        }
        pushButtonDown = false;
        trickButtonDown = false;
        currentMoveType = MOVE_NONE;
        StopAllSounds();
        FlushDisplayTricks();
        currentFrame = 0;
        tricksTextMesh.text = string.Empty;
        UpdateCurrentScore();
        UpdateTimer();
        comboList.Clear();
        SetStandingPose();
        gameStarted = false;
        startedSwipe = false;
    }

    /// <summary>
    /// Shows the standing frame and makes push-off the current trick, so the first play frame runs
    /// the push-off animation.
    /// </summary>
    void SetStandingPose()
    {
        currentFrame = 0;
        currentMoveType = MOVE_NONE;
        SetSkaterFrame(standingStillFrame);
        standingStill = true;
        currentTrick = TRICK_PUSH_OFF;
        UpdateSkaterFrames();
    }

    /// <summary>
    /// Starts rolling from standing. x is still 0 here, and UpdateMovement raises it to
    /// minimumSpeed on the first rolling frame.
    /// </summary>
    void DropBoardAndTakeOff()
    {
        standingStill = false;
        currentMoveType = MOVE_ROLLING;
        PlaySound(soundOllieHit);
        PlaySound(soundRolling);
    }

    void SetSkaterPositionAtLastCheckpoint()
    {
        if(GlobalSettings.levelSelectMode)
        {
            theSkater.position = new Vector3(GlobalSettings.levelSelectCurrentCheckpointXPos,
                GlobalSettings.levelSelectCurrentCheckpointYPos,
                theSkater.position.z);
        } else
        {
            theSkater.position = new Vector3(GlobalSettings.currentCheckpointXPos,
                GlobalSettings.currentCheckpointYPos,
                theSkater.position.z);
        }
        
    }

    /// <summary>
    /// After slamDelay (2 seconds) the skater respawns at the last checkpoint, or in game of skate
    /// the turn ends with a scene load. Nothing happens once the game is over; the menu takes over
    /// from there.
    /// </summary>
    void UpdateSlam()
    {
        if (currentGameState == GAME_STATE_GAME_OVER)
        {
            return;
        }
		
        slamTimer += currentDelta;
        if (slamTimer >= slamDelay)
        {
            slamTimer = 0f;
            if (GlobalSettings.gameOfSkateMode)
            {
                MoveNextLevel();
            } 
            else
            {
                SetSkaterPositionAtLastCheckpoint();
                ResetGame();
            }
            
        }
    }

    /// <summary>
    /// Starts a fall and clears slope and boost locks. Only falls from rolling or grinding keep the
    /// grace window open; falling from the air closes it.
    /// </summary>
    void OnFallStart()
    {
        downSlopeLock = false;
        upSlopeLock = false;
        boosting = false;
        if (currentMoveType == MOVE_SLAMMING)
        {
            return;
        }
        if (currentMoveType != MOVE_GRINDING && currentMoveType != MOVE_ROLLING)
        {
            trickBufferAllowed = false;
        }
        currentMoveType = MOVE_FALLING;
        StopAllLoopingSounds();
        PlaySound(soundAir);
        lastFallTime = Time.time;
    }

    void StopAllLoopingSounds()
    {
        if (soundLedgeGrind.audio.isPlaying)
        {
            soundLedgeGrind.audio.Stop();
        }
        if (soundRailGrind.audio.isPlaying)
        {
            soundRailGrind.audio.Stop();
        }
        if (soundRolling.audio.isPlaying)
        {
            soundRolling.audio.Stop();
        }
        if (soundAir.audio.isPlaying)
        {
            soundAir.audio.Stop();
        }
    }

    /// <summary>
    /// Gives a jump its vertical speed. It returns during a boost or a slam, so the boost's larger
    /// y is not overwritten. Leaving a grind or a fall pops at 40, after a manual at 40, otherwise
    /// at 55, plus 2.5 on a tile with negative slope. At 57.5 the skater rises for about 57.5 / 170
    /// ≈ 0.34 seconds.
    /// </summary>
    void OnJumpStart()
    {
        if(boosting)
        {
            return;
        }
        if (currentMoveType == MOVE_SLAMMING)
        {
            return;
        }

        moveVector.y = 0f;
        if (currentMoveType == MOVE_GRINDING || currentMoveType == MOVE_FALLING)
        {
            moveVector.y = popGrindForce;
        }
        else if (prevTrick == TRICK_MANUAL)
        {
            moveVector.y = popManualForce;
        }
        else
        {
            moveVector.y = popNormalForce;
        }

        if (currTile != null)
        {
            if (currTile.GetSlope() < 0)
            {
                moveVector.y += kickerBoostForce;
            }
        }

        StopAllLoopingSounds();

        PlaySound(soundAir);
        PlaySound(soundOllieHit);
        currentMoveType = MOVE_JUMPING;
        downSlopeLock = false;
        upSlopeLock = false;
    }

    /// <summary>
    /// Every sound goes through this check, so turning sound off silences everything started here.
    /// </summary>
    void PlaySound(GameObject target)
    {
        if(GlobalSettings.soundEnabled)
        {
            target.audio.Play();
        }
    }

    /// <summary>
    /// Pitch follows speed: 1.0 at 25 units per second. Rolling changes it by 0.4 and grinding by
    /// 0.2 per 25 units, so 50 units per second gives 1.4 when rolling and 1.2 when grinding.
    /// </summary>
    void UpdateRollSoundPitch()
    {
        if (currentMoveType == MOVE_GRINDING)
        {
            float xPitch = ((moveVector.x - 25) / 25f) * 0.2f;
            if (currTile != null)
            {
                if (currTile.IsLedge(theSkater))
                {
                    soundLedgeGrind.audio.pitch = 1f + xPitch;
                }
                else
                {
                    soundRailGrind.audio.pitch = 1f + xPitch;
                }
            }
        }
        else
        {
            float rollPitch = ((moveVector.x - 25) / 25f) * 0.4f;
            soundRolling.audio.pitch = 1f + rollPitch;
        }

    }

    /// <summary>
    /// Lands a fall. It closes the combo before the landing trick, plays the landing, loses a
    /// little speed on flat or downhill tiles and, on uphill tiles, sets a boost to x plus a fifth
    /// of the fall speed (30 at a -40 fall gives 38). It then zeroes y, and in game of skate it
    /// ends the turn.
    /// </summary>
    void OnFallLand()
    {
        if (currentMoveType == MOVE_SLAMMING)
        {
            return;
        }
        boosting = false;
        Tile.grindDepth = Tile.normalGrindDepth;
        currentTrick = TRICK_NONE;
        currentMoveType = MOVE_ROLLING;
        trickBufferAllowed = true;
        StopAllLoopingSounds();
        PlaySound(soundRolling);
        EndTrickCombo();

        if (moveVector.y > softLandingThreshold)
        {
            DoTrick(TRICK_LAND_HARD);
            if (moveVector.x < 0f)
            {
                moveVector.x = 0f;
            }
            if (currTile.GetSlope() <= 0f)
            {
                moveVector.x -= frictionLandSoft;
                PlaySound(soundLand);
            }
            else
            {
                forwardBoost = true;
                forwardBoostAmount = moveVector.x + (moveVector.y * -0.2f);
                PlaySound(soundLand);
            }
        }
        else
        {
            if (moveVector.x < 0f)
            {
                moveVector.x = 0f;
            }
            if (currTile.GetSlope() <= 0f)
            {
                PlaySound(soundLand);
            }
            else
            {
                forwardBoost = true;
                forwardBoostAmount = moveVector.x + (moveVector.y * -0.2f);
                PlaySound(soundLand);
            }
        }

        moveVector.y = 0f;

        if (!IsTricking())
        {
            prevTrick = TRICK_NONE;
        }

        if(GlobalSettings.gameOfSkateMode)
        {
            OnReachedGameOfSkateFinish();
        }
    }
    
    /// <summary>
    /// Boost tile: y jumps to 140 and x to at least 45, an ollie starts that the trick text shows
    /// as BOOST, and boosting stays set until the landing or a fall so OnJumpStart cannot reduce
    /// the rise.
    /// </summary>
    void OnBoostStart()
    {
        if (currentMoveType == MOVE_SLAMMING)
        {
            return;
        }
        boosting = true;
        boostingCombo = true;
        moveVector.y = popBoostForce;
        moveVector.x = Mathf.Max(moveVector.x, popBoostMinXForce);
        StopAllLoopingSounds();
        PlaySound(soundAir);
        PlaySound(soundBoost);
        DoTrick(TRICK_OLLIE);
        currentMoveType = MOVE_JUMPING;
        downSlopeLock = false;
        upSlopeLock = false;
        tokenEmitter.transform.position = theSkater.position;
        tokenEmitter.Emit();
    }

    /// <summary>
    /// Starts a slam. Game of skate only cancels the combo and resets the controls. Other modes
    /// take a life first, which may end the game, then count and save the slam, reload the saved
    /// data, update the score and put back the pickups collected in this life.
    /// </summary>
    void OnSlamStart()
    {
        if (GlobalSettings.gameOfSkateMode)
        {
            currentMoveType = MOVE_SLAMMING;
            CancelCombo();
            ResetJoystick();
            StopAllSounds();
            PlaySound(soundSlam);
            UpdateCurrentScore();
            if (GlobalSettings.gameOfSkateAutoMode)
            {
                ResetAutoModeButtons();
            }
            else
            {
                ResetManualModeButtons();
            }
        }
        else
        {
            SubtractLife();
            currentMoveType = MOVE_SLAMMING;
            CancelCombo();
            if (GlobalSettings.levelSelectMode)
            {
                GlobalSettings.AddLevelSelectSlamCount();
                GlobalSettings.SaveLevelSelectUserData();
                GlobalSettings.LoadLevelSelectUserData();
            }
            else
            {
                GlobalSettings.AddSlamCount();
                GlobalSettings.SaveUserData(true);
                GlobalSettings.LoadUserData();
            }
            UpdateCurrentScore();
            ResetTokens();

            ResetJoystick();
            if (GlobalSettings.autoMode)
            {
                ResetAutoModeButtons();
            }
            else
            {
                ResetManualModeButtons();
            }

            StopAllSounds();
            PlaySound(soundSlam);
        }
        boosting = false;

    }

    void ResetManualModeButtons()
    {
        if (GlobalSettings.showControls)
        {
            ShowGUIPart(GUI_buttonPushUpTransform);
            HideGUIPart(GUI_buttonPushDownTransform);
        }
    }

    /// <summary>
    /// Centres the knob only when the active mode uses the joystick and controls are shown.
    /// </summary>
    void ResetJoystick()
    {
        if (GlobalSettings.levelSelectMode)
        {
            if (!GlobalSettings.levelSelectAutoMode)
            {
                if (GlobalSettings.showControls)
                {
                    GUI_joystickKnobTransform.localPosition = joystickKnobCenter;
                }
            }
        }
        else
        {
            if (!GlobalSettings.autoMode)
            {
                if (GlobalSettings.showControls)
                {
                    GUI_joystickKnobTransform.localPosition = joystickKnobCenter;
                }
            }
        }
    }

    /// <summary>
    /// First contact with a grindable tile. It marks vehicle grinds for the 1.5x bonus, boosts
    /// uphill grinds, gives a 50-50 when no grind was chosen, keeps y at -25 or lower, switches to
    /// the ledge or rail loop, sets the grind depth for the trick and surface, and snaps to the
    /// tile.
    /// </summary>
    void OnGrindStart()
    {
        if(currentMoveType == MOVE_SLAMMING)
        {
            return;
        }
        if(currTile.IsVehicle(theSkater))
        {
            vehicleBonus = true;
        }

        if (currTile.GetSlope() > 0)
        {
            forwardBoost = true;
            forwardBoostAmount = moveVector.x + (moveVector.y * -0.2f);
        }

        if (currentMoveType != MOVE_GRINDING)
        {
            if(!IsFillerTrick(currentTrick))
            {
                DoTrick(TRICK_5050);
            }
            
            moveVector.y = Mathf.Min(constantYSuck, moveVector.y);

            currentMoveType = MOVE_GRINDING;
            soundRolling.audio.Stop();
            soundAir.audio.Stop();
            trickBufferAllowed = true;
            if (currTile != null)
            {
                if (currTile.IsLedge(theSkater))
                {
                    StopAllLoopingSounds();

                    PlaySound(soundLedgeGrind);
                    if (currentTrick == TRICK_BACK_SMITH)
                    {
                        Tile.grindDepth = Tile.ledgeSmithGrindDepth;
                    }
                    else if (currentTrick == TRICK_BOARDSLIDE || currentTrick == TRICK_BACK_LIP || currentTrick == TRICK_DARKSLIDE)
                    {
                        Tile.grindDepth = Tile.ledgeBoardSlideGrindDepth;
                    }
                    else if (currentTrick == TRICK_NOSE_SLIDE)
                    {
                        Tile.grindDepth = Tile.ledgeNoseSlideGrindDepth;
                    }
                    else
                    {
                        Tile.grindDepth = Tile.ledgeGrindDepth;
                    }

                    // The car horn sounds on a vehicle grind at most once every 5 seconds.
                    if (currTile.IsVehicle(theSkater) && timeSinceCarHorn > carHornDelay)
                    {
                        PlaySound(soundCarHorn);
                        timeSinceCarHorn = 0f;
                    }
                }
                else
                {
                    StopAllLoopingSounds();
                    PlaySound(soundRailGrind);
                    PlaySound(soundRailHit);
                    if(currentTrick == TRICK_BACK_SMITH)
                    {
                        Tile.grindDepth = Tile.smithGrindDepth;
                    } 
                    else if (currentTrick == TRICK_BOARDSLIDE || currentTrick == TRICK_BACK_LIP || currentTrick == TRICK_DARKSLIDE)
                    {
                        Tile.grindDepth = Tile.boardSlideGrindDepth;
                    }
                    else if(currentTrick == TRICK_NOSE_SLIDE)
                    {
                        Tile.grindDepth = Tile.noseSlideGrindDepth;
                    }
                    else
                    {
                        Tile.grindDepth = Tile.normalGrindDepth;
                    }                 
                }
                
                currTile.CheckCollision(theSkater);
            }
        }
    }

    //If gap, jump only, this jump has to be only once.
    public bool CheckForJumpTile()
    {
        // Moving off a jump tile onto a tile with a different id starts a fall and reopens the
        // grace window, so a trick can still be started at the edge of the gap.
        if (prevTile != null)
        {
            if (prevTile.IsJumpTile())
            {
                if (currTile != null)
                {
                    if (currTile.GetTileID() != prevTile.GetTileID())
                    {
                        trickBufferAllowed = true;
                        OnFallStart();
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// A push sets the boost target 12 above the current speed; UpdateMovement then accelerates
    /// toward it.
    /// </summary>
    void OnPushStart()
    {
        if (currentMoveType == MOVE_SLAMMING)
        {
            return;
        }
        forwardBoostAmount = moveVector.x + pushBoostIncrease;
        forwardBoost = true;
    }

    /// <summary>
    /// Collision for the current tile, checked in this order: slam, then boost, then the grind or
    /// ground checks. Jumps skip contact until they start falling. Slopes steeper than 22 lock
    /// downhill and other sloped tiles lock uphill. Touching a grind starts a grind and touching
    /// ground while falling lands.
    /// </summary>
    void TestCollision(Tile currentTile)
    {
        currTile = currentTile;
        if (currentMoveType == MOVE_SLAMMING)
        {
            return;
        }

        if (currentTile.CheckSlam(theSkater))
        {
            moveVector.x = 0f; 
            moveVector.y = -15f;
            OnSlamStart();
        }
        else if (currentTile.CheckBoost(theSkater))
        {
            if (!boosting)
            {
                OnBoostStart();
            }
        } 
        else
        {
            if (currentMoveType == MOVE_JUMPING)
            {
            }
            else if (currentMoveType == MOVE_GRINDING && !currentTile.IsGrind(theSkater))
            {
                trickBufferAllowed = true;
                OnFallStart();
            }
            else
            {
                if (CheckForJumpTile())
                {
                }
                else if (currentMoveType == MOVE_FALLING || currentMoveType == MOVE_GRINDING || currentMoveType == MOVE_ROLLING)
                {
                    if (currentTile.CheckCollision(theSkater))
                    {
                        moveVector.y = constantYSuck;
                        collide = true;

                        if (currentTile.GetSlope() != 0)
                        {
                            if (currentTile.GetSlope() > 22f)
                            {
                                // The first frame on a steep downhill adds 1.75 to x (y = -25
                                // times -0.07), and only when the downhill lock was not already
                                // set.
                                if (!downSlopeLock)
                                {
                                    moveVector.x += moveVector.y * -0.07f;
                                }
                                downSlopeLock = true;
                                upSlopeLock = false;
                            }
                            else
                            {
                                downSlopeLock = false;
                                upSlopeLock = true;
                            }
                        }
                        else
                        {
                            downSlopeLock = false;
                            upSlopeLock = false;
                        }

                        if (currentTile.IsGrind(theSkater))
                        {
                            if (currentMoveType != MOVE_GRINDING)
                            {
                                OnGrindStart();
                            }
                        }
                        else if (currentMoveType == MOVE_ROLLING)
                        { 

                        }
                        else if (currentMoveType == MOVE_FALLING)
                        {
                            OnFallLand();
                        }
                    }
                    else
                    {
                        upSlopeLock = false;
                    }
                }
                else
                {
                    if (currentMoveType == MOVE_ROLLING || currentMoveType == MOVE_GRINDING)
                    {
                        OnFallStart();
                        downSlopeLock = false;
                        upSlopeLock = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds a textured quad centred on pos from a pixel rectangle of a texture atlas. For
    /// guiTokenCoords on a 512 atlas the u range is 2/512 to 68/512 and the v range runs from 1 -
    /// 2/512 down to 1 - 68/512. The filter and shader changes are made on the shared material, so
    /// every quad using it is affected.
    /// </summary>
    public GameObject CreateQuadMesh(string labelText, Vector3 pos, float quadWidth, float quadHeight, 
                                        Material objMaterial, float[] atlasCoords, float textureWidth, float textureHeight)
    {
        GameObject returnGO = new GameObject(labelText);
        returnGO.AddComponent(typeof(MeshRenderer));
        Vector3[] vertices = new Vector3[4];
        Vector2[] uv = new Vector2[4];
        int[] triangles = new int[6];

        returnGO.renderer.sharedMaterial = objMaterial;
        returnGO.renderer.sharedMaterial.mainTexture.filterMode = FilterMode.Bilinear;
        returnGO.renderer.sharedMaterial.mainTexture.anisoLevel = 0;
        returnGO.renderer.sharedMaterial.shader = fastShader;


        MeshFilter meshFilter = returnGO.AddComponent(typeof(MeshFilter)) as MeshFilter;
        Mesh mesh = new Mesh();
        meshFilter.mesh = mesh;

        Vector3 vectorTemp = new Vector3(-quadWidth / 2, quadHeight / 2, 0);
        vertices[0] = vectorTemp;
        vertices[1] = vectorTemp + new Vector3(quadWidth, 0, 0);
        vertices[2] = vectorTemp + new Vector3(quadWidth, -quadHeight, 0);
        vertices[3] = vectorTemp + new Vector3(0, -quadHeight, 0);

        float xRatioLeft = atlasCoords[0] / textureWidth;
        float yRatioLeftTop = 1 - (atlasCoords[1] / textureHeight);
        float xRatioRight = atlasCoords[2] / textureWidth;
        float yRatioRightTop = 1 - (atlasCoords[1] / textureHeight);

        float xRatioRightBottom = atlasCoords[2] / textureWidth;
        float yRatioRightBottom = 1 - (atlasCoords[3] / textureHeight);
        float xRatioLeftBottom = (atlasCoords[0] / textureWidth);
        float yRatioLeftBottom = (1 - (atlasCoords[3] / textureHeight));

        uv[0] = new Vector2(xRatioLeft, yRatioLeftTop);
        uv[1] = new Vector2(xRatioRight, yRatioRightTop);
        uv[2] = new Vector2(xRatioRightBottom, yRatioRightBottom);
        uv[3] = new Vector2(xRatioLeftBottom, yRatioLeftBottom);

        // Two triangles over the corners top-left, top-right, bottom-right and bottom-left, wound
        // clockwise, which Unity treats as the front face when viewed from negative z.
        triangles[0] = 0;
        triangles[1] = 1;
        triangles[2] = 2;
        triangles[3] = 2;
        triangles[4] = 3;
        triangles[5] = 0;

        mesh.vertices = vertices;
        mesh.uv = uv;
        mesh.triangles = triangles;

        mesh.RecalculateNormals();

        returnGO.transform.position = pos;
        return returnGO;
    }

    /// <summary>
    /// Hides every generated sprite.
    /// </summary>
    public void HideGeneratedSprites()
    {
        HideGUIPart(GUI_skullTransform);
        HideGUIPart(GUI_tokenTransform);
        HideGUIPart(GUI_buttonPushUpTransform);
        HideGUIPart(GUI_buttonPushDownTransform);
        HideGUIPart(GUI_buttonTrickUpTransform);
        HideGUIPart(GUI_buttonTrickDownTransform);
        HideGUIPart(GUI_joystickRingTransform);
        HideGUIPart(GUI_joystickKnobTransform);
        HideGUIPart(GUI_pauseTransform);
        HideGUIPart(GUI_bailedTransform);
        HideGUIPart(GUI_star1);
        HideGUIPart(GUI_star2);
        HideGUIPart(GUI_star3);
        HideGUIPart(GUI_star4);
        HideGUIPart(GUI_star5);
        HideGUIPart(GUI_star6);
        HideGUIPart(GUI_star7);
        HideGUIPart(GUI_star8);
        HideGUIPart(GUI_star9);
        HideGUIPart(GUI_hourglassTransform);
    }

    /// <summary>
    /// Creates each GUI sprite at a nominal position, moves it to a screen corner with the given
    /// offsets, and parents it to inGameGuiParent so it follows the camera. The bailed and pause
    /// sprites get MeshColliders for raycast hit tests. All nine stars share one spot, and
    /// UpdateCurrentScore shows one of them at a time.
    /// </summary>
    public void CreateGeneratedSprites()
    {
        float scaleSize = .8f;

        GameObject go = CreateQuadMesh("GEN_BAILED", new Vector3(centerX, centerY, -1), 20 * scaleSize, 8 * scaleSize, inGameGuiAtlasMaterial, guiBailedCoords, 512, 512);
        go.transform.parent = inGameGuiParent;
        go.AddComponent("MeshCollider");
        GUI_bailedTransform = go.transform;
        HideGUIPart(GUI_bailedTransform);

        float[] usePause = guiPauseCoordsDark;
        // Location 4 uses the light pause art; every other location uses the dark one.
        if (GlobalSettings.levelSelectCurrentLocationNumber == 4)
        {
            usePause = guiPauseCoordsLight;
        }

        go = CreateQuadMesh("GEN_PAUSE", new Vector3(centerX - 22.75f, centerY + 16.3f, -1), 7 * scaleSize, 7 * scaleSize, inGameGuiAtlasMaterial, usePause, 512, 512);
		GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_LEFT,3.5f,3.5f,go.transform, mainCameraActualCamera);
		go.transform.parent = inGameGuiParent;
        go.AddComponent("MeshCollider");
        GUI_pauseTransform = go.transform;

        go = CreateQuadMesh("GEN_SKULL", new Vector3(centerX - 19f, centerY + 18.25f, -1), 2.5f * scaleSize, 2.5f * scaleSize, inGameGuiAtlasMaterial, guiSkullCoords, 512, 512);
        GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_LEFT, 6f, 2f, go.transform, mainCameraActualCamera); 
		go.transform.parent = inGameGuiParent;
        GUI_skullTransform = go.transform;

        go = CreateQuadMesh("GEN_TOKEN", new Vector3(centerX + 25, centerY + 15.2f, -1), 2.5f * scaleSize, 2.5f * scaleSize, inGameGuiAtlasMaterial, guiTokenCoords, 512, 512);
         GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_RIGHT, 2f, 4.2f, go.transform, mainCameraActualCamera);
	    go.transform.parent = inGameGuiParent;
        GUI_tokenTransform = go.transform;

        go = CreateQuadMesh("GEN_PUSH_UP", new Vector3(centerX - 18f, centerY - 14f, -1), 14 * scaleSize, 8.5f * scaleSize, inGameGuiAtlasMaterial, guiButtonPushUpCoords, 512, 512);
        GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_BOTTOM_LEFT, 8f, 5f, go.transform, mainCameraActualCamera); 
	    go.transform.parent = inGameGuiParent;
        GUI_buttonPushUpTransform = go.transform;

        go = CreateQuadMesh("GEN_PUSH_DOWN", new Vector3(centerX - 18f, centerY - 14f, -1), 14 * scaleSize, 8.5f * scaleSize, inGameGuiAtlasMaterial, guiButtonPushDownCoords, 512, 512);
        GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_BOTTOM_LEFT, 8f, 5f, go.transform, mainCameraActualCamera); 
	    go.transform.parent = inGameGuiParent;
        GUI_buttonPushDownTransform = go.transform;

        go = CreateQuadMesh("GEN_TRICK_UP", new Vector3(centerX + 18f, centerY - 14f, -1), 14 * scaleSize, 8.5f * scaleSize, inGameGuiAtlasMaterial, guiButtonTrickUpCoords, 512, 512);
        GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_BOTTOM_RIGHT, 8f, 5f, go.transform, mainCameraActualCamera); 
		go.transform.parent = inGameGuiParent;
        GUI_buttonTrickUpTransform = go.transform;

        go = CreateQuadMesh("GEN_TRICK_DOWN", new Vector3(centerX + 18f, centerY - 14f, -1), 14 * scaleSize, 8.5f * scaleSize, inGameGuiAtlasMaterial, guiButtonTrickDownCoords, 512, 512);
        GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_BOTTOM_RIGHT, 8f, 5f, go.transform, mainCameraActualCamera); 
		go.transform.parent = inGameGuiParent;
        GUI_buttonTrickDownTransform = go.transform;

        go = CreateQuadMesh("GEN_JOY_RING", new Vector3(centerX + 19f, centerY - 14f, -1), 15 * scaleSize, 12 * scaleSize, inGameGuiAtlasMaterial, guiJoystickRingCoords, 512, 512);
        GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_BOTTOM_RIGHT, 8f, 7f, go.transform, mainCameraActualCamera); 
	    go.transform.parent = inGameGuiParent;
        GUI_joystickRingTransform = go.transform;

        go = CreateQuadMesh("GEN_JOY_KNOB", new Vector3(centerX + 18.95f, centerY - 4.05f, -1.1f), 9.5f * scaleSize, 7.5f * scaleSize, inGameGuiAtlasMaterial, guiJoystickKnobCoords, 512, 512);
        GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_BOTTOM_RIGHT, 8f, 7.4f, go.transform, mainCameraActualCamera); 
	    go.transform.parent = inGameGuiParent;
        GUI_joystickKnobTransform = go.transform;
        // The knob centre is captured after the corner placement, so the joystick offsets are
        // relative to where the knob actually sits.
        joystickKnobCenter = GUI_joystickKnobTransform.localPosition;

        Vector3 vectorTemp = new Vector3(centerX + 25, centerY + 18.4f, -1);
        float starWidth = 2.5f;
        float starHeight = 2.5f;
        float starRight = 2f;
        float starTop = 1.8f;
        go = CreateQuadMesh("GEN_STAR_1", vectorTemp, starWidth * scaleSize, starHeight * scaleSize, inGameGuiAtlasMaterial, guiScoreStarCoords1, 512, 512);
        GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_RIGHT, starRight, starTop, go.transform, mainCameraActualCamera); 
		go.transform.parent = inGameGuiParent;
        GUI_star1 = go.transform;

        go = CreateQuadMesh("GEN_STAR_2", vectorTemp, starWidth * scaleSize, starHeight * scaleSize, inGameGuiAtlasMaterial, guiScoreStarCoords2, 512, 512);
        GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_RIGHT, starRight, starTop, go.transform, mainCameraActualCamera); 
		go.transform.parent = inGameGuiParent;
        GUI_star2 = go.transform;

        go = CreateQuadMesh("GEN_STAR_3", vectorTemp, starWidth * scaleSize, starHeight * scaleSize, inGameGuiAtlasMaterial, guiScoreStarCoords3, 512, 512);
        GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_RIGHT, starRight, starTop, go.transform, mainCameraActualCamera); 
		go.transform.parent = inGameGuiParent;
        GUI_star3 = go.transform;

        go = CreateQuadMesh("GEN_STAR_4", vectorTemp, starWidth * scaleSize, starHeight * scaleSize, inGameGuiAtlasMaterial, guiScoreStarCoords4, 512, 512);
        GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_RIGHT, starRight, starTop, go.transform, mainCameraActualCamera); 
		go.transform.parent = inGameGuiParent;
        GUI_star4 = go.transform;

        go = CreateQuadMesh("GEN_STAR_5", vectorTemp, starWidth * scaleSize, starHeight * scaleSize, inGameGuiAtlasMaterial, guiScoreStarCoords5, 512, 512);
        GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_RIGHT, starRight, starTop, go.transform, mainCameraActualCamera); 
		go.transform.parent = inGameGuiParent;
        GUI_star5 = go.transform;

        go = CreateQuadMesh("GEN_STAR_6", vectorTemp, starWidth * scaleSize, starHeight * scaleSize, inGameGuiAtlasMaterial, guiScoreStarCoords6, 512, 512);
        GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_RIGHT, starRight, starTop, go.transform, mainCameraActualCamera); 
		go.transform.parent = inGameGuiParent;
        GUI_star6 = go.transform;

        go = CreateQuadMesh("GEN_STAR_7", vectorTemp, starWidth * scaleSize, starHeight * scaleSize, inGameGuiAtlasMaterial, guiScoreStarCoords7, 512, 512);
        GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_RIGHT, starRight, starTop, go.transform, mainCameraActualCamera); 
		go.transform.parent = inGameGuiParent;
        GUI_star7 = go.transform;

        go = CreateQuadMesh("GEN_STAR_8", vectorTemp, starWidth * scaleSize, starHeight * scaleSize, inGameGuiAtlasMaterial, guiScoreStarCoords8, 512, 512);
        GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_RIGHT, starRight, starTop, go.transform, mainCameraActualCamera); 
		go.transform.parent = inGameGuiParent;
        GUI_star8 = go.transform;

        go = CreateQuadMesh("GEN_STAR_9", vectorTemp, starWidth * scaleSize, starHeight * scaleSize, inGameGuiAtlasMaterial, guiScoreStarCoords9, 512, 512);
        GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_RIGHT, starRight, starTop, go.transform, mainCameraActualCamera); 
		go.transform.parent = inGameGuiParent;
        GUI_star9 = go.transform;
    
        GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_BOTTOM_RIGHT, 4f, 4f, loadingIcon, mainCameraActualCamera);
       
        GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_LEFT, 8f, .5f, GUI_lives3DText, mainCameraActualCamera);
        GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_LEFT, 11f, .5f, GUI_tricks3DText, mainCameraActualCamera);
        // Game of skate moves the score text closer to the corner and hides the skull, token and
        // star sprites, which it does not use.
        if (GlobalSettings.gameOfSkateMode)
        {
            GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_RIGHT, 1.3f, .5f, GUI_score3DText, mainCameraActualCamera);

        } 
        else
        {
            GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_RIGHT, 4f, .5f, GUI_score3DText, mainCameraActualCamera);
        }
        GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_RIGHT, 4f, 2.9f, GUI_tokens3DText, mainCameraActualCamera);
        if (GlobalSettings.gameOfSkateMode)
        {
            HideGUIPart(GUI_skullTransform);
            HideGUIPart(GUI_tokenTransform);
            HideGUIPart(GUI_star1);
            HideGUIPart(GUI_star2);
            HideGUIPart(GUI_star3);
            HideGUIPart(GUI_star4);
            HideGUIPart(GUI_star5);
            HideGUIPart(GUI_star6);
            HideGUIPart(GUI_star7);
            HideGUIPart(GUI_star8);
            HideGUIPart(GUI_star9);
        }
    }
}

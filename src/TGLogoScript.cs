/*
 * Animates a sprite-sheet skater that runs across the screen doing tricks in the fixed repeating
 * order of trickOptions. Each Update moves it with a constant horizontal speed and gravity, starts
 * the next trick once it is past x = -5 and not tricking, then steps the current trick's frame
 * list through the material's texture offset. A trick's first frame step launches the jump. When
 * its frames run out animationFinished is set, and the next ground contact clears isTricking so
 * another trick can start.
 */
using UnityEngine;
public class TGLogoScript : MonoBehaviour {

    //Skater
    public Transform theSkater;
    Vector3 skaterStartPosition;
    Material skaterFrames;

    /// <summary>
    /// Trick codes compared against currentTrick; the literals in trickOptions must match these
    /// values, for example 18 for push off and 19 for victory.
    /// </summary>
    int TRICK_NONE = 0;
    int TRICK_OLLIE = 1;
    int TRICK_KICKFLIP = 2; 
    int TRICK_NOLLIE = 5;
    int TRICK_NOLLIE_FLIP = 6;
    int TRICK_PUSH = 8;
    int TRICK_360_OLLIE = 9;
    int TRICK_360_KICKFLIP = 10;
    int TRICK_NOLLIE_360_KICKFLIP = 13;
    int TRICK_NOLLIE_360_OLLIE = 14;
    int TRICK_POPSHUV = 15;
    int TRICK_NOLLIE_POPSHUV = 16;
    int TRICK_PUSH_OFF = 18;
    int TRICK_VICTORY = 19;

    /// <summary>
    /// Played in order and wrapping to the start after the last of its 12 entries, so the run
    /// begins push off, ollie, kickflip, 360 kickflip.
    /// </summary>
    int[] trickOptions = { 18, 1, 2, 10, 15, 5, 19, 18, 14, 6, 13, 19 };
   

    /// <summary>
    /// Frame numbers index cells of a 16-by-16 texture sheet, counted left to right from the top
    /// row; see SetSkaterFrame.
    /// </summary>
    int[] pushOffFrames = { 208, 208, 209, 210, 211, 212 };
    int[] pushFrames = { 1, 2, 3, 4, 2 };
    int[] ollieFrames = { 16, 17, 18, 19, 19, 19, 20, 21, 22 };
    int[] kickflipFrames = { 16, 32, 33, 34, 35, 36, 37, 21, 22 };
    int[] nollieFrames = { 48, 49, 50, 51, 20, 21, 22 };
    int[] nollieFlipFrames = { 48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 21, 22 };
    int[] threeSixtyKickflipFrames = { 16,17,18,64,65,66,67,68,69,70,71,72,21,22 };
    int[] threeSixtyOllieFrames = { 16, 17, 80, 81, 82, 83, 84, 21, 22 };
    int[] nollieThreeSixtyFlipFrames = {48, 49, 50, 51, 96, 97, 98, 99, 100, 101, 102, 103, 104, 105, 22 };
    int[] popshuvitFrames = { 16, 17, 18, 112, 113, 114, 115, 116, 21, 22 };
    int[] nolliePopshuvitFrames = { 50, 51, 128, 129, 130, 21, 22 };
    int[] nollieThreeSixtyOllieFrames = { 48, 49, 50, 51, 144, 145, 146, 147,148, 21, 22 };
    int[] fiveOFrames = { 160, 161, 162 };
    int[] krookedGrindFrames = { 163, 164, 165 };
    int[] backSmithFrames = { 166, 167, 168 };
    int[] bluntFrames = {169, 170, 171};
    int[] fiftyFiftyFrames = {172,173,174};
    int[] landSoftFrames = { 22 };
    int[] landHardFrames = { 176, 176, 176 };
    int[] victoryFrames = { 16, 17, 18, 192, 193, 194, 195, 196, 197, 198, 199, 200, 201, 202, 203, 204 };

    /// <summary>
    /// Velocity in units per second: x is set to 9 every frame, y is set to popNormalForce at a
    /// jump and reduced by gravityForce per second.
    /// </summary>
    Vector3 moveVector = new Vector3();
    float popNormalForce = 12.0f;
    float gravityForce = 30.0f;
    int currentFrame = 0;
    /// <summary>
    /// Seconds between frame steps; a nine-frame ollie takes ten steps (nine frames plus the
    /// finishing step), about 0.4 seconds.
    /// </summary>
    float frameDelay = 0.04f;
    float trickDelay = 2.0f;
    int trickIndex = 0;
    int trickIndexSkater2 = 3;
    float currentDelta;
    int currentTrick = 0;
    bool isTricking = false;
    float frameFraction = 0.0625f;
    int framesAcross = 16;
    int[] prevTrickFrames;
    int contactFrameNumber;
    int currentResetFrame = 0;
    int currentResetFrameSkater2 = 0;
    float frameTimer = 0;
    float trickTimer = 0;
    float trickTimerSkater2 = 0;
    
    bool animationFinished = false;
    bool animationFinishedSkater2 = false;

	// Use this for initialization
	void Start () {
        // Kept as the ground height that UpdateMovement clamps the skater to.
        skaterStartPosition = theSkater.position;
        // The material whose texture offset and scale SetSkaterFrame rewrites to pick a sheet
        // cell.
        skaterFrames = theSkater.renderer.material;
	}
	
    // Update is called once per frame
    void Update()
    {
        // Stored once so movement and animation in the same frame use the same time step.
        currentDelta = Time.deltaTime;
        UpdateMovement();
        UpdateSkaterFrames();        
    }

    void OnJumpStart()
    {
        moveVector.y = popNormalForce;        
        isTricking = true;
    }

    void OnLand()
    {     
        isTricking = false;
    }

    void UpdateMovement()
    {
        moveVector.x = 9;
        // With a pop of 12 and gravity of 30 the skater peaks after 0.4 s, about 2.4 units up, and
        // is back at the start height after about 0.8 s.
        moveVector.y = moveVector.y - gravityForce * currentDelta;
        Debug.Log("skaterx:" + theSkater.position.x);
        // A new trick starts on the frame after the landing clears isTricking, and never before
        // the skater has crossed x = -5.
        if (theSkater.position.x > -5 && !isTricking)
        {
            DoRandomTrick();
        }
        // Position advances by velocity times the frame time; the z velocity is never set, so z
        // stays fixed.
        theSkater.position = new Vector3(theSkater.position.x + moveVector.x * currentDelta, theSkater.position.y + moveVector.y * currentDelta, theSkater.position.z + moveVector.z * currentDelta);
        // Clamping to the start height is the ground; landing once the trick's frames have all
        // played clears isTricking so the next trick can begin.
        if (theSkater.position.y < skaterStartPosition.y)
        {
            theSkater.position = new Vector3(theSkater.position.x, skaterStartPosition.y, theSkater.position.z);
            if (animationFinished)
            {
                OnLand();
            }
        }
    }

    void UpdateSkaterFrames()
    {
        // Picks the frame list for currentTrick; codes without a branch, including TRICK_NONE
        // after a trick ends, show currentResetFrame instead.
        if (currentTrick == TRICK_KICKFLIP)
        {
            UpdateTrick(kickflipFrames);
        }
        else if (currentTrick == TRICK_NOLLIE_FLIP)
        {
            UpdateTrick(nollieFlipFrames);
        }
        else if (currentTrick == TRICK_NOLLIE_POPSHUV)
        {
            UpdateTrick(nolliePopshuvitFrames);
        }
        else if (currentTrick == TRICK_NOLLIE_360_KICKFLIP)
        {
            UpdateTrick(nollieThreeSixtyFlipFrames);
        }
        else if (currentTrick == TRICK_NOLLIE_360_OLLIE)
        {
            UpdateTrick(nollieThreeSixtyOllieFrames);
        }
        else if (currentTrick == TRICK_360_OLLIE)
        {
            UpdateTrick(threeSixtyOllieFrames);
        }
        else if (currentTrick == TRICK_POPSHUV)
        {
            UpdateTrick(popshuvitFrames);
        }
        else if (currentTrick == TRICK_360_KICKFLIP)
        {
            UpdateTrick(threeSixtyKickflipFrames);
        }
        else if (currentTrick == TRICK_OLLIE)
        {
            UpdateTrick(ollieFrames);
        }
        else if (currentTrick == TRICK_NOLLIE)
        {
            UpdateTrick(nollieFrames);
        }
        else if (currentTrick == TRICK_PUSH)
        {
            UpdateTrick(pushFrames);
        }
        else if (currentTrick == TRICK_VICTORY)
        {
            UpdateTrick(victoryFrames);
        }
        else if (currentTrick == TRICK_PUSH_OFF)
        {
            UpdateTrick(pushOffFrames);
        }
        else
        {
            SetSkaterFrame(currentResetFrame); 
        }
    }

    void DoRandomTrick()
    {          
        isTricking = true;
        currentFrame = 0;
        // The next trick comes from trickOptions at trickIndex, which then wraps to 0 after the
        // last entry.
        currentTrick = trickOptions[trickIndex];
        trickIndex++;
        if (trickIndex >= trickOptions.Length)
        {
            trickIndex = 0;
        }
        // After a victory the idle frame is 204, the last victory frame, so the pose holds until
        // the next trick; every other trick resets to frame 0.
        if (currentTrick == TRICK_VICTORY)
        {
            currentResetFrame = victoryFrames[victoryFrames.Length - 1];
        }
        else
        {
            currentResetFrame = 0;
        }
        // Cleared so UpdateTrick plays the new list and ground contact does not land the trick
        // until its frames are done.
        animationFinished = false;        
    }

    /// <summary>
    /// Turns a frame number into a sheet cell: column is newFrame % 16 and row is newFrame / 16,
    /// each 1/16 of the texture; the branch for numbers under 16 gives the same column as the
    /// modulo. Example: frame 33 is column 1, row 2, so the offset is (0.0625, 1 - 0.0625 - 0.125 =
    /// 0.8125); rows are counted down from the top of the texture.
    /// </summary>
    void SetSkaterFrame(int newFrame)
    {
        int xf = 0;
        if (newFrame >= framesAcross)
        {
            xf = newFrame % framesAcross;
        }
        else
        {
            xf = newFrame;            
        }

        int yf = newFrame / framesAcross;
        float xpos = xf * frameFraction;
        float ypos = yf * frameFraction;
        skaterFrames.mainTextureOffset = new Vector2(xpos, 1f -frameFraction - ypos);
        skaterFrames.mainTextureScale = new Vector2(frameFraction, frameFraction);
    }

    /// <summary>
    /// Steps one frame whenever frameTimer reaches frameDelay; the timer resets to 0, dropping any
    /// leftover time, so at most one frame advances per Update.
    /// </summary>
    void UpdateTrick(int[] trickFrames)
    {
        if (animationFinished)
        {
            return;
        }

        frameTimer += currentDelta;
        int launchFrameIndex = 0;
        if (frameTimer >= frameDelay)
        {
            frameTimer = 0;
            // On the first step ordinary tricks launch the jump; victory and push off only mark
            // the skater as tricking and stay on the ground.
            if (currentFrame == launchFrameIndex)
            {
                if (currentTrick != TRICK_VICTORY && currentTrick != TRICK_PUSH_OFF)
                {
                    OnJumpStart();
                }
                else {
                    isTricking = true;
                }
            }
            // One step after the last frame is shown, the trick ends: TRICK_NONE makes
            // UpdateSkaterFrames show the reset frame, and animationFinished lets UpdateMovement
            // land it.
            if (currentFrame >= trickFrames.Length)
            {
                currentTrick = TRICK_NONE;
                currentFrame = 0;
                animationFinished = true;                
            }
            else {
                SetSkaterFrame(trickFrames[currentFrame]);
            }
            currentFrame++;
        }        
    }

}

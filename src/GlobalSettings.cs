/*
 * Shared game state lives in static fields that every scene reads and writes directly, and
 * PlayerPrefs is the only store that outlives a run. Career values and their level-select copies
 * use separate keys, the game of SKATE has its own keys, and achievements share one key across
 * modes. PlayerPrefs is written only inside methods named Save… or Reset…, while LoadUserData and
 * LoadLevelSelectUserData read back the values they cover. Level and location numbers are 1-based
 * and ten levels make a location. The screen helpers at the end turn Screen size and a camera's
 * view into positions for GUI objects.
 */
using UnityEngine;

/// <summary>
/// The game's shared state between scenes: sizes, modes and settings, the career and level-select
/// runs (kept in PlayerPrefs so a saved game carries on), level achievements and the game of SKATE.
/// </summary>
public static class GlobalSettings
{
    /// <summary>
    /// Selects which view corner SetTransformRelativeToCorner measures its offsets from.
    /// </summary>
    public enum GUICorner
    {
        CORNER_TOP_LEFT,
        CORNER_TOP_RIGHT,
        CORNER_BOTTOM_LEFT,
        CORNER_BOTTOM_RIGHT
    }

    public static float tileWidth = 10f;
    public static float tileHeight = 10f;
    public static float skaterWidth = 10f;
    public static float skaterHeight = 10f;

    public static int numberOfLevels = 40;
    /// <summary>
    /// Score to beat for each level, at index level minus one: level 1 needs 1000, each later level
    /// needs 250 more, and level 40 needs 1000 + 39 × 250 = 10750.
    /// </summary>
    public static int[] levelScoresToBeat = {
        1000, 1250, 1500, 1750, 2000, 2250, 2500, 2750, 3000, 3250,
        3500, 3750, 4000, 4250, 4500, 4750, 5000, 5250, 5500, 5750,
        6000, 6250, 6500, 6750, 7000, 7250, 7500, 7750, 8000, 8250,
        8500, 8750, 9000, 9250, 9500, 9750, 10000, 10250, 10500, 10750 };

    // Ten levels a location, in this order.
    static string[] locationNames = { "SUBURBS", "SCHOOLYARD", "DOWNTOWN", "NIGHT CITY" };
    /// <summary>
    /// Used by GetLocationNumber to group levels into locations.
    /// </summary>
    static int levelsPerLocation = 10;
    // One map a round; after the last the rounds start again from Skate1.
    static int numberOfSkateLevels = 9;
    /// <summary>
    /// Players hold a prefix of these letters. skateLettersPlayer1 and skateLettersPlayer2 count
    /// its length, capped at 5.
    /// </summary>
    static string skateLetters = "SKATE";

    /// <summary>
    /// Offsets into each level's three achievement slots.
    /// </summary>
    public static int ACHIEVE_TYPE_LIVES = 0;
    public static int ACHIEVE_TYPE_SCORE = 1;
    public static int ACHIEVE_TYPE_TOKENS = 2;
    /// <summary>
    /// Three flags per level, sized once when the class is initialised. Because numberOfLevels is
    /// declared above, the array sees 40 and gets 120 slots, and a later change to numberOfLevels
    /// does not resize it.
    /// </summary>
    static bool[] achievements = new bool[numberOfLevels * 3];

    // Modes, chosen by the menus.
    public static bool autoMode = false;
    public static bool levelSelectMode = false;
    public static bool levelSelectAutoMode = false;
    public static bool gameOfSkateMode = false;
    public static bool gameOfSkateAutoMode = false;
    /// <summary>
    /// ResetGame sets this to true.
    /// </summary>
    public static bool inGame = false;

    // Settings.
    public static bool showControls = true;
    public static bool soundEnabled = true;
    public static int soundVolume = 100;
    public static bool megaPopMode = false;
    public static bool fasterMode = false;
    public static bool extraTricksMode = false;
    public static int currentSkaterNumber = 1;
    public static bool useCustomLevel = false;
    public static string currentCustomLevel = string.Empty;
    public static string twitterMessage = string.Empty;

    // Career.
    public static int initNumberOfLives = 3;
    /// <summary>
    /// SaveUserData writes the career values under keys equal to their field names. The location
    /// fields are worked out by InitialiseLevel, and the last… fields are not saved here.
    /// </summary>
    public static int currentLevelNumber = 1;
    public static int currentLocationNumber = 1;
    public static string currentLocationText = string.Empty;
    /// <summary>
    /// The score is a float saved with SetFloat, while levelStartScore keeps a truncated copy:
    /// 1234.9 becomes 1234.
    /// </summary>
    public static float currentScore = 0f;
    public static int levelStartScore = 0;
    /// <summary>
    /// Takes initNumberOfLives once, at class load; after that, only ResetGame or a load with no
    /// saved value applies initNumberOfLives again.
    /// </summary>
    public static int numberOfLives = initNumberOfLives;
    public static int tokensCollectedLevel = 0;
    public static int tokensCollectedTotal = 0;
    public static float currentCheckpointXPos = 0f;
    public static float currentCheckpointYPos = 0f;
    public static int levelSlamCount = 0;
    public static int lastTokenCount = 0;
    public static int lastTokenBonus = 0;
    public static int lastLevelOnlyScore = 0;
    public static int lastPlayAchievementCount = 0;
    public static bool lastPlayGotScoreAchievement = false;
    public static bool lastPlayGotTokensAchievement = false;
    public static bool lastPlayGotLivesAchievement = false;

    // Level select.
    public static int levelSelectCurrentLevelNumber = 1;
    /// <summary>
    /// These mirror the career fields under keys prefixed levelSelect. The location fields come
    /// from InitialiseLevelSelectLevel.
    /// </summary>
    public static int levelSelectCurrentLocationNumber = 1;
    public static string levelSelectCurrentLocationText = string.Empty;
    public static float levelSelectCurrentScore = 0f;
    public static int levelSelectLevelStartScore = 0;
    public static int levelSelectNumberOfLives = initNumberOfLives;
    public static int levelSelectTokensCollectedLevel = 0;
    public static int levelSelectTokensCollectedTotal = 0;
    public static float levelSelectCurrentCheckpointXPos = 0f;
    public static float levelSelectCurrentCheckpointYPos = 0f;
    public static int levelSelectLevelSlamCount = 0;
    public static int levelSelectLastTokenCount = 0;
    public static int levelSelectLastTokenBonus = 0;

    // Game of SKATE: two turns a round at one map, blue (player 1) then red (player 2).
    public static bool isBlueSkater = true;
    public static int skateLevelNumber = 1;
    public static int skateLocationNumber = 1;
    /// <summary>
    /// 1 during blue's turn and 2 during red's; isBlueSkater follows it.
    /// </summary>
    public static int locationSkateCount = 1;
    public static int currentScoreSkatePlayer1 = 0;
    public static int currentScoreSkatePlayer2 = 0;
    public static string skatePlayer1Name = "PLAYER 1";
    public static string skatePlayer2Name = "PLAYER 2";
    /// <summary>
    /// Kept private, so callers change them only through SaveGameOfSkateData, ResetGameOfSkate and
    /// LoadGameOfSkateData.
    /// </summary>
    static int skateLettersPlayer1 = 0;
    static int skateLettersPlayer2 = 0;

    #region LEVELS
    /// <summary>
    /// Clamps anything below 1 to level 1, then groups by ten: levels 1–10 give location 1, 11–20
    /// give 2, and 40 gives 4. There is no upper clamp, so level 41 gives 5, which has no entry in
    /// locationNames.
    /// </summary>
    static int GetLocationNumber(int levelNumber)
    {
        if (levelNumber < 1)
        {
            levelNumber = 1;
        }
        return (levelNumber - 1) / levelsPerLocation + 1;
    }

    public static void InitialiseLevel()
    {
        currentLocationNumber = GetLocationNumber(currentLevelNumber);
        currentLocationText = locationNames[currentLocationNumber - 1];
    }

    public static void InitialiseLevelSelectLevel()
    {
        levelSelectCurrentLocationNumber = GetLocationNumber(levelSelectCurrentLevelNumber);
        levelSelectCurrentLocationText = locationNames[levelSelectCurrentLocationNumber - 1];
    }

    public static void InitialiseGameOfSkateLevel()
    {
        // SKATE maps cycle through the four locations: map 4 gives location 4, and maps 5 and 9
        // both give location 1.
        skateLocationNumber = (skateLevelNumber - 1) % locationNames.Length + 1;
    }

    /// <summary>
    /// The stored count only grows and never passes 40. If 10 is stored, saving 12 raises it,
    /// saving 8 leaves it, and saving 45 stores 40. With nothing stored, the comparison starts from
    /// 1.
    /// </summary>
    public static void SaveNumberOfLevelsUnlocked(int levelNumber)
    {
        int unlocked = Mathf.Min(levelNumber, numberOfLevels);
        if (unlocked > PlayerPrefs.GetInt("numberOfLevelsUnlocked", 1))
        {
            PlayerPrefs.SetInt("numberOfLevelsUnlocked", unlocked);
        }
    }
    #endregion

    #region CAREER
    /// <summary>
    /// With nothing saved, the Get defaults give a fresh career. This load also reads the
    /// achievements and the SKATE state.
    /// </summary>
    public static void LoadUserData()
    {
        currentLevelNumber = PlayerPrefs.GetInt("currentLevelNumber", 1);
        currentScore = PlayerPrefs.GetFloat("currentScore", 0f);
        levelStartScore = PlayerPrefs.GetInt("levelStartScore", 0);
        numberOfLives = PlayerPrefs.GetInt("numberOfLives", initNumberOfLives);
        tokensCollectedLevel = PlayerPrefs.GetInt("tokensCollectedLevel", 0);
        tokensCollectedTotal = PlayerPrefs.GetInt("tokensCollectedTotal", 0);
        currentCheckpointXPos = PlayerPrefs.GetFloat("currentCheckpointXPos", 0f);
        currentCheckpointYPos = PlayerPrefs.GetFloat("currentCheckpointYPos", 0f);
        levelSlamCount = PlayerPrefs.GetInt("levelSlamCount", 0);
        LoadAchievements();
        LoadGameOfSkateData();
    }

    /// <summary>
    /// Mid-level saves (a slam, game over, continue) pass saveCheckpoint so the run resumes there.
    /// </summary>
    public static void SaveUserData(bool saveCheckpoint = false)
    {
        PlayerPrefs.SetInt("currentLevelNumber", currentLevelNumber);
        PlayerPrefs.SetFloat("currentScore", currentScore);
        PlayerPrefs.SetInt("levelStartScore", levelStartScore);
        PlayerPrefs.SetInt("numberOfLives", numberOfLives);
        PlayerPrefs.SetInt("tokensCollectedLevel", tokensCollectedLevel);
        PlayerPrefs.SetInt("tokensCollectedTotal", tokensCollectedTotal);
        PlayerPrefs.SetInt("levelSlamCount", levelSlamCount);
        // Without saveCheckpoint, the stored checkpoint is left as the last checkpoint-saving call
        // wrote it.
        if (saveCheckpoint)
        {
            PlayerPrefs.SetFloat("currentCheckpointXPos", currentCheckpointXPos);
            PlayerPrefs.SetFloat("currentCheckpointYPos", currentCheckpointYPos);
        }
    }

    public static void SaveUserLives()
    {
        PlayerPrefs.SetInt("numberOfLives", numberOfLives);
    }

    /// <summary>
    /// Writes the score and the checkpoint together, leaving lives and the level number as stored.
    /// </summary>
    public static void SaveScore()
    {
        PlayerPrefs.SetFloat("currentScore", currentScore);
        PlayerPrefs.SetFloat("currentCheckpointXPos", currentCheckpointXPos);
        PlayerPrefs.SetFloat("currentCheckpointYPos", currentCheckpointYPos);
    }

    public static void AddSlamCount()
    {
        levelSlamCount++;
    }

    /// <summary>
    /// Acts on whichever mode is active, truncating the score: 1520.7 becomes 1520.
    /// </summary>
    public static void ResetLevelStartScore()
    {
        if (levelSelectMode)
        {
            levelSelectLevelStartScore = (int)levelSelectCurrentScore;
        }
        else
        {
            levelStartScore = (int)currentScore;
        }
    }

    /// <summary>
    /// Readies the next level of the career: no slams yet, no checkpoint, and its score counted
    /// from here.
    /// </summary>
    public static void ResetLevelValues()
    {
        levelSlamCount = 0;
        levelStartScore = (int)currentScore;
        tokensCollectedLevel = 0;
        currentCheckpointXPos = 0f;
        currentCheckpointYPos = 0f;
        // Passes true so the zeroed checkpoint is stored as well.
        SaveUserData(true);
    }

    /// <summary>
    /// The score is zeroed before ResetLevelValues runs, so levelStartScore becomes 0, and that
    /// call's save writes the whole fresh career.
    /// </summary>
    public static void ResetGame()
    {
        currentLevelNumber = 1;
        currentScore = 0f;
        numberOfLives = initNumberOfLives;
        tokensCollectedTotal = 0;
        inGame = true;
        ResetLevelValues();
    }
    #endregion

    #region LEVEL SELECT
    public static void LoadLevelSelectUserData()
    {
        levelSelectCurrentLevelNumber = PlayerPrefs.GetInt("levelSelectCurrentLevelNumber", 1);
        levelSelectCurrentScore = PlayerPrefs.GetFloat("levelSelectCurrentScore", 0f);
        levelSelectLevelStartScore = PlayerPrefs.GetInt("levelSelectLevelStartScore", 0);
        levelSelectNumberOfLives = PlayerPrefs.GetInt("levelSelectNumberOfLives", initNumberOfLives);
        levelSelectTokensCollectedLevel = PlayerPrefs.GetInt("levelSelectTokensCollectedLevel", 0);
        levelSelectTokensCollectedTotal = PlayerPrefs.GetInt("levelSelectTokensCollectedTotal", 0);
        levelSelectCurrentCheckpointXPos = PlayerPrefs.GetFloat("levelSelectCurrentCheckpointXPos", 0f);
        levelSelectCurrentCheckpointYPos = PlayerPrefs.GetFloat("levelSelectCurrentCheckpointYPos", 0f);
        levelSelectLevelSlamCount = PlayerPrefs.GetInt("levelSelectLevelSlamCount", 0);
        // Only achievements are loaded here; the SKATE state is read only by LoadUserData.
        LoadAchievements();
    }

    public static void SaveLevelSelectUserData()
    {
        PlayerPrefs.SetInt("levelSelectCurrentLevelNumber", levelSelectCurrentLevelNumber);
        PlayerPrefs.SetFloat("levelSelectCurrentScore", levelSelectCurrentScore);
        PlayerPrefs.SetInt("levelSelectLevelStartScore", levelSelectLevelStartScore);
        PlayerPrefs.SetInt("levelSelectNumberOfLives", levelSelectNumberOfLives);
        PlayerPrefs.SetInt("levelSelectTokensCollectedLevel", levelSelectTokensCollectedLevel);
        PlayerPrefs.SetInt("levelSelectTokensCollectedTotal", levelSelectTokensCollectedTotal);
        PlayerPrefs.SetInt("levelSelectLevelSlamCount", levelSelectLevelSlamCount);
        // Unlike SaveUserData, this always writes the checkpoint.
        PlayerPrefs.SetFloat("levelSelectCurrentCheckpointXPos", levelSelectCurrentCheckpointXPos);
        PlayerPrefs.SetFloat("levelSelectCurrentCheckpointYPos", levelSelectCurrentCheckpointYPos);
    }

    public static void SaveLevelSelectUserLives()
    {
        PlayerPrefs.SetInt("levelSelectNumberOfLives", levelSelectNumberOfLives);
    }

    public static void SaveLevelSelectScore()
    {
        PlayerPrefs.SetFloat("levelSelectCurrentScore", levelSelectCurrentScore);
        PlayerPrefs.SetFloat("levelSelectCurrentCheckpointXPos", levelSelectCurrentCheckpointXPos);
        PlayerPrefs.SetFloat("levelSelectCurrentCheckpointYPos", levelSelectCurrentCheckpointYPos);
    }

    public static void AddLevelSelectSlamCount()
    {
        levelSelectLevelSlamCount++;
    }

    public static void ResetLevelSelectLevelValues()
    {
        levelSelectLevelSlamCount = 0;
        levelSelectLevelStartScore = (int)levelSelectCurrentScore;
        levelSelectTokensCollectedLevel = 0;
        levelSelectCurrentCheckpointXPos = 0f;
        levelSelectCurrentCheckpointYPos = 0f;
        SaveLevelSelectUserData();
    }

    /// <summary>
    /// Starts the chosen level-select level afresh.
    /// </summary>
    public static void ResetLevelSelectGame()
    {
        levelSelectCurrentScore = 0f;
        levelSelectNumberOfLives = initNumberOfLives;
        levelSelectTokensCollectedTotal = 0;
        // The score is zeroed first, so levelSelectLevelStartScore ends at 0 and is saved by
        // ResetLevelSelectLevelValues.
        ResetLevelSelectLevelValues();
    }
    #endregion

    #region ACHIEVEMENTS
    public static bool HasAchievement(int levelNumber, int achieveType)
    {
        // Expects a level from 1 to 40 and a type from 0 to 2: level 40's tokens flag is at 39 × 3
        // + 2 = 119, the last slot.
        return achievements[(levelNumber - 1) * 3 + achieveType];
    }

    public static void AddLevelAchievement(int levelNumber, int achieveType)
    {
        // Changes only the in-memory flag; it persists once SaveAchievements runs.
        achievements[(levelNumber - 1) * 3 + achieveType] = true;
    }

    public static void SaveAchievements()
    {
        string saved = string.Empty;
        for (int i = 0; i < achievements.Length; i++)
        {
            // One character per slot in array order, so the first three characters are level 1's
            // lives, score and tokens flags.
            saved += achievements[i] ? "1" : "0";
        }
        PlayerPrefs.SetString("achievements", saved);
    }

    static void LoadAchievements()
    {
        string saved = PlayerPrefs.GetString("achievements", string.Empty);
        for (int i = 0; i < achievements.Length; i++)
        {
            // A shorter or missing string leaves the remaining slots false, any character but '1'
            // counts as false, and extra characters are ignored.
            achievements[i] = i < saved.Length && saved[i] == '1';
        }
    }

    public static int GetTotalAchievementsPercentage()
    {
        int count = 0;
        for (int i = 0; i < achievements.Length; i++)
        {
            if (achievements[i])
            {
                count++;
            }
        }
        // An integer percentage rounded down: 7 of 120 flags gives 700 / 120 = 5.
        return count * 100 / achievements.Length;
    }
    #endregion

    #region GAME OF SKATE
    /// <summary>
    /// Ends a turn. After red's turn the round's lower score takes the next letter of S-K-A-T-E (a
    /// tie takes none) and the next round starts at the next map.
    /// </summary>
    public static void SaveGameOfSkateData()
    {
        // The first call of a round ends blue's turn and hands play to red. The scores are kept so
        // they can be compared after red plays.
        if (locationSkateCount == 1)
        {
            locationSkateCount = 2;
            isBlueSkater = false;
        }
        else
        {
            // The lower scorer takes the next letter, capped at five. For example, blue 300
            // against red 500 gives player 1 a letter. Both scores are then cleared for the next
            // round.
            if (currentScoreSkatePlayer1 < currentScoreSkatePlayer2)
            {
                skateLettersPlayer1 = Mathf.Min(skateLettersPlayer1 + 1, skateLetters.Length);
            }
            else if (currentScoreSkatePlayer2 < currentScoreSkatePlayer1)
            {
                skateLettersPlayer2 = Mathf.Min(skateLettersPlayer2 + 1, skateLetters.Length);
            }
            currentScoreSkatePlayer1 = 0;
            currentScoreSkatePlayer2 = 0;
            locationSkateCount = 1;
            isBlueSkater = true;
            // Maps cycle from 1 to 9: map 3 moves to 4, and map 9 moves to 9 % 9 + 1 = 1.
            skateLevelNumber = skateLevelNumber % numberOfSkateLevels + 1;
        }
        // Every turn end is stored, mid-round included, so a reload resumes on the right skater.
        WriteGameOfSkateData();
    }

    public static void ResetGameOfSkate()
    {
        skateLettersPlayer1 = 0;
        skateLettersPlayer2 = 0;
        currentScoreSkatePlayer1 = 0;
        currentScoreSkatePlayer2 = 0;
        locationSkateCount = 1;
        isBlueSkater = true;
        skateLevelNumber = 1;
        WriteGameOfSkateData();
    }

    static void WriteGameOfSkateData()
    {
        PlayerPrefs.SetInt("skateLevelNumber", skateLevelNumber);
        PlayerPrefs.SetInt("locationSkateCount", locationSkateCount);
        PlayerPrefs.SetInt("currentScoreSkatePlayer1", currentScoreSkatePlayer1);
        PlayerPrefs.SetInt("currentScoreSkatePlayer2", currentScoreSkatePlayer2);
        PlayerPrefs.SetInt("skateLettersPlayer1", skateLettersPlayer1);
        PlayerPrefs.SetInt("skateLettersPlayer2", skateLettersPlayer2);
    }

    static void LoadGameOfSkateData()
    {
        skateLevelNumber = PlayerPrefs.GetInt("skateLevelNumber", 1);
        locationSkateCount = PlayerPrefs.GetInt("locationSkateCount", 1);
        // isBlueSkater is not stored; it is rebuilt from the turn count.
        isBlueSkater = locationSkateCount == 1;
        currentScoreSkatePlayer1 = PlayerPrefs.GetInt("currentScoreSkatePlayer1", 0);
        currentScoreSkatePlayer2 = PlayerPrefs.GetInt("currentScoreSkatePlayer2", 0);
        skateLettersPlayer1 = PlayerPrefs.GetInt("skateLettersPlayer1", 0);
        skateLettersPlayer2 = PlayerPrefs.GetInt("skateLettersPlayer2", 0);
    }

    /// <summary>
    /// Returns the letters held so far: a count of 3 gives "SKA" and 0 gives an empty string. Any
    /// playerNumber other than 1 reads player 2's count.
    /// </summary>
    public static string GetPlayerLetters(int playerNumber)
    {
        if (playerNumber == 1)
        {
            return skateLetters.Substring(0, skateLettersPlayer1);
        }
        return skateLetters.Substring(0, skateLettersPlayer2);
    }
    #endregion

    #region SCREEN
    public static float GetAspectRatio()
    {
        // Height over width, so a 320-wide, 480-high screen gives 1.5.
        return (float)Screen.height / Screen.width;
    }

    public static int GetScreenWidth()
    {
        return Screen.width;
    }

    /// <summary>
    /// Places the target offsetX, offsetY world units in from that corner of the camera's view,
    /// at the target's own depth; z is kept.
    /// </summary>
    public static void SetTransformRelativeToCorner(GUICorner corner, float offsetX, float offsetY, Transform target, Camera cam)
    {
        bool right = corner == GUICorner.CORNER_TOP_RIGHT || corner == GUICorner.CORNER_BOTTOM_RIGHT;
        bool top = corner == GUICorner.CORNER_TOP_LEFT || corner == GUICorner.CORNER_TOP_RIGHT;
        // The target's current distance from the camera, as a screen z, so the corner point is
        // taken at that depth.
        float depth = cam.WorldToScreenPoint(target.position).z;
        // Viewport x and y of 0 or 1 pick the corner. The offsets then point inward: with
        // top-right and offsets 2 and 3, the target lands 2 left of and 3 below that corner.
        Vector3 cornerPoint = cam.ViewportToWorldPoint(new Vector3(right ? 1f : 0f, top ? 1f : 0f, depth));
        target.position = new Vector3(cornerPoint.x + (right ? -offsetX : offsetX),
                                      cornerPoint.y + (top ? -offsetY : offsetY),
                                      target.position.z);
    }
    #endregion
}

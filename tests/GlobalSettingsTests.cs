using UnityEngine;
using Xunit;

public class GlobalSettingsTests : GameTest
{
    [Fact]
    public void SlamAndCheckpointSavesSurviveARestart()
    {
        GlobalSettings.numberOfLives = 2;
        GlobalSettings.AddSlamCount();
        GlobalSettings.currentCheckpointXPos = 60f;
        GlobalSettings.currentCheckpointYPos = -5.7f;
        GlobalSettings.SaveUserData(true);
        Restart();
        GlobalSettings.LoadUserData();
        Assert.Equal(2, GlobalSettings.numberOfLives);
        Assert.Equal(1, GlobalSettings.levelSlamCount);
        Assert.Equal(60f, GlobalSettings.currentCheckpointXPos);
        Assert.Equal(-5.7f, GlobalSettings.currentCheckpointYPos);

        GlobalSettings.currentScore = 750f;
        GlobalSettings.currentCheckpointXPos = 170f;
        GlobalSettings.SaveScore();
        Restart();
        GlobalSettings.LoadUserData();
        Assert.Equal(750f, GlobalSettings.currentScore);
        Assert.Equal(170f, GlobalSettings.currentCheckpointXPos);
    }

    [Fact]
    public void FinishingALevelLeavesTheNextLevelReadyAfterARestart()
    {
        GlobalSettings.currentLevelNumber = 3;
        GlobalSettings.currentScore = 4200f;
        GlobalSettings.levelSlamCount = 2;
        GlobalSettings.currentCheckpointXPos = 60f;
        GlobalSettings.SaveUserData(true);
        GlobalSettings.currentLevelNumber++;
        GlobalSettings.SaveNumberOfLevelsUnlocked(GlobalSettings.currentLevelNumber);
        GlobalSettings.SaveUserData();
        GlobalSettings.ResetLevelValues();
        Restart();
        GlobalSettings.LoadUserData();
        Assert.Equal(4, GlobalSettings.currentLevelNumber);
        Assert.Equal(0, GlobalSettings.levelSlamCount);
        Assert.Equal(4200, GlobalSettings.levelStartScore);
        Assert.Equal(0f, GlobalSettings.currentCheckpointXPos);
        Assert.Equal(4, PlayerPrefs.GetInt("numberOfLevelsUnlocked"));

        GlobalSettings.SaveNumberOfLevelsUnlocked(41);
        GlobalSettings.SaveNumberOfLevelsUnlocked(2);
        Assert.Equal(40, PlayerPrefs.GetInt("numberOfLevelsUnlocked"));
    }

    [Fact]
    public void LevelsMapToTheirLocations()
    {
        int[] levels = { 0, 1, 10, 11, 40 };
        int[] locations = { 1, 1, 1, 2, 4 };
        for (int i = 0; i < levels.Length; i++)
        {
            GlobalSettings.currentLevelNumber = levels[i];
            GlobalSettings.InitialiseLevel();
            GlobalSettings.levelSelectCurrentLevelNumber = levels[i];
            GlobalSettings.InitialiseLevelSelectLevel();
            Assert.Equal(locations[i], GlobalSettings.currentLocationNumber);
            Assert.Equal(locations[i], GlobalSettings.levelSelectCurrentLocationNumber);
        }
        GlobalSettings.currentLevelNumber = 7;
        GlobalSettings.InitialiseLevel();
        Assert.Equal("SUBURBS", GlobalSettings.currentLocationText);
        GlobalSettings.skateLevelNumber = 2;
        GlobalSettings.InitialiseGameOfSkateLevel();
        Assert.Equal(2, GlobalSettings.skateLocationNumber);
        GlobalSettings.skateLevelNumber = 9;
        GlobalSettings.InitialiseGameOfSkateLevel();
        Assert.Equal(1, GlobalSettings.skateLocationNumber);
    }

    [Fact]
    public void AchievementsAreKeptPerLevelAndCountTowardsThePercentage()
    {
        GlobalSettings.AddLevelAchievement(1, GlobalSettings.ACHIEVE_TYPE_LIVES);
        GlobalSettings.AddLevelAchievement(1, GlobalSettings.ACHIEVE_TYPE_SCORE);
        GlobalSettings.AddLevelAchievement(40, GlobalSettings.ACHIEVE_TYPE_TOKENS);
        GlobalSettings.SaveAchievements();
        Restart();
        GlobalSettings.LoadUserData();
        Assert.True(GlobalSettings.HasAchievement(1, GlobalSettings.ACHIEVE_TYPE_LIVES));
        Assert.True(GlobalSettings.HasAchievement(1, GlobalSettings.ACHIEVE_TYPE_SCORE));
        Assert.False(GlobalSettings.HasAchievement(1, GlobalSettings.ACHIEVE_TYPE_TOKENS));
        Assert.False(GlobalSettings.HasAchievement(2, GlobalSettings.ACHIEVE_TYPE_LIVES));
        Assert.True(GlobalSettings.HasAchievement(40, GlobalSettings.ACHIEVE_TYPE_TOKENS));
        Assert.Equal(2, GlobalSettings.GetTotalAchievementsPercentage());
    }

    [Fact]
    public void SkateRoundGivesALetterToTheLowerScoreAndNoneOnATie()
    {
        GlobalSettings.ResetGameOfSkate();
        SkateTurn(900);
        Assert.False(GlobalSettings.isBlueSkater);
        SkateTurn(400);
        Assert.Equal("", GlobalSettings.GetPlayerLetters(1));
        Assert.Equal("S", GlobalSettings.GetPlayerLetters(2));
        Assert.Equal(2, GlobalSettings.skateLevelNumber);
        Assert.True(GlobalSettings.isBlueSkater);

        SkateTurn(500);
        SkateTurn(500);
        Assert.Equal("", GlobalSettings.GetPlayerLetters(1));
        Assert.Equal("S", GlobalSettings.GetPlayerLetters(2));
        Assert.Equal(3, GlobalSettings.skateLevelNumber);
    }

    [Fact]
    public void CornerPlacementSitsTheOffsetInFromTheScreenCorner()
    {
        Camera cam = new GameObject("Camera").AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -50);
        Transform t = new GameObject("Item").transform;
        t.position = new Vector3(5, 5, -1);

        GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_RIGHT, 2, 3, t, cam);
        Vector3 corner = cam.WorldToScreenPoint(new Vector3(t.position.x + 2, t.position.y + 3, t.position.z));
        Assert.Equal(480, corner.x, 0.01);
        Assert.Equal(320, corner.y, 0.01);
        Assert.Equal(-1f, t.position.z);

        GlobalSettings.SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_BOTTOM_LEFT, 2, 3, t, cam);
        corner = cam.WorldToScreenPoint(new Vector3(t.position.x - 2, t.position.y - 3, t.position.z));
        Assert.Equal(0, corner.x, 0.01);
        Assert.Equal(0, corner.y, 0.01);
    }

    void SkateTurn(int score)
    {
        if (GlobalSettings.isBlueSkater)
        {
            GlobalSettings.currentScoreSkatePlayer1 = score;
        }
        else
        {
            GlobalSettings.currentScoreSkatePlayer2 = score;
        }
        GlobalSettings.SaveGameOfSkateData();
        Restart();
        GlobalSettings.LoadUserData();
    }
}

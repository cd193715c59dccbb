/*
 * Plays the game's scenes through the shared host with short command scripts (scene, frames, key,
 * click, call, set), then checks what the player would see: which objects the main camera shows,
 * where the skater stands, the score and the HUD texts. Each test loads its own scene, and the
 * game tests call ResetGame before loading the game scene. Shown rests on Renderer.isVisible, so
 * an object counts as shown when its renderer is enabled and its position lies inside the main
 * camera's view.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class GameSceneTests : GameTest
{
    bool Shown(string objectName)
    {
        return host.Find(objectName).renderer.isVisible;
    }

    Vector3 Skater()
    {
        return host.skater.position;
    }

    [Fact]
    public void SplashShowsBothLogosThenAsksForSceneOne()
    {
        Do("scene splash\nframes 60");
        Assert.True(Shown("FendaRoLogo"));
        Assert.False(Shown("TGLogo"));
        // The second logo comes at 2.2 s (frame 66), scene 1 is asked for 0.2 s later.
        Do("frames 9");
        Assert.False(Shown("FendaRoLogo"));
        Assert.True(Shown("TGLogo"));
        Assert.False(host.ended);
        host.Run(new StringReader("frames 10"));
        Assert.Contains("LoadLevel(1)", output.ToString());
        Assert.True(host.ended);
    }

    [Fact]
    public void LogoSkaterPlaysEachTrickToItsLastFrame()
    {
        Do("scene splash");
        Material sheet = host.Find("TGLogo Skater").renderer.material;
        List<int> shown = new List<int>();
        for (int i = 0; i < 90 && !host.ended; i++)
        {
            host.RunFrames(1);
            // The sheet is a 16 by 16 grid of 0.0625 cells with row 0 at the top, so the frame
            // index is row times 16 plus column: an offset of (0.0625, 0.125) gives row (1 -
            // 0.0625 - 0.125) / 0.0625 = 13 and column 1, which is frame 209.
            int frame = (int)System.Math.Round((1 - 0.0625f - sheet.mainTextureOffset.y) / 0.0625f) * 16
                + (int)System.Math.Round(sheet.mainTextureOffset.x / 0.0625f);
            // Only changes are kept, so a frame held over several updates is listed once.
            if (shown.Count == 0 || shown[shown.Count - 1] != frame)
            {
                shown.Add(frame);
            }
        }
        string played = " " + string.Join(" ", shown) + " ";
        int at = 0;
        foreach (string trick in new[] { " 208 209 210 211 212 ", " 16 17 18 19 20 21 22 ", " 16 32 33 34 35 36 37 21 22 " })
        {
            // The tricks must appear in this order; each search starts on the closing space of the
            // previous match, so two tricks that follow each other directly can share that space.
            at = played.IndexOf(trick, at);
            Assert.True(at >= 0, "missing" + trick + "in" + played);
            at += trick.Length - 1;
        }
    }

    [Fact]
    public void LevelLoadsItsTokenCheckpointAndFinish()
    {
        Do("call ResetGame\nscene game\nframes 1");
        LevelSetup level = host.Find("LevelSetup").GetComponent<LevelSetup>();
        Assert.Equal(new ArrayList { new Vector2(6, 1) }, level.checkPoints);
        Assert.Equal(new ArrayList { new Vector2(28, 1) }, level.finishPoints);
        Assert.Equal(new ArrayList { "9_0" }, new ArrayList(level.tokenHash.Keys));
        Assert.Equal(new Vector3(90, -5, 0), ((Transform)level.tokenHash["9_0"]).position);
        // A second load replaces the first load's token.
        int tokens = UnityEngine.Object.FindObjectsOfType(typeof(TokenRotationScript)).Length;
        level.Initialise();
        level.LoadMap();
        Assert.Equal(tokens, UnityEngine.Object.FindObjectsOfType(typeof(TokenRotationScript)).Length);
    }

    [Fact]
    public void SkaterStandsThroughTheReadyTimeThenRollsRightOnTheGround()
    {
        Do("call ResetGame\nscene game\nframes 25");
        // After 25 frames the skater still stands where it starts.
        Assert.Equal(new Vector3(24, -5.7f, 0), Skater());
        Do("frames 15");
        // Once rolling, the skater must cover 25 units to the right over the next 30 frames while
        // staying at the ground height of -5.7.
        float x = Skater().x;
        Do("frames 30");
        Assert.Equal(25f, Skater().x - x, 0.01f);
        Assert.Equal(-5.7f, Skater().y, 0.01f);
    }

    [Fact]
    public void OllieScoresOnLandingAndShowsInTheTricksText()
    {
        Do("call ResetGame\nscene game\nframes 60\nkey A\nframes 40");
        Assert.Equal(50f, GlobalSettings.currentScore);
        Assert.Contains("Ollie", Text("Tricks"));
        Assert.Contains("50 pts", Text("Tricks"));
    }

    [Fact]
    public void OllieOntoTheRailGrindsAndScoresTheGrind()
    {
        // The first ollie clears the gap at column 13, the second lands on the rail.
        Do("call ResetGame\nscene game\nframes 150\nkey A\nframes 42\nkey A\nframes 60");
        // The token, the first ollie, then the ollie and the grind.
        Assert.Equal(2000f + 50f + 50f + 100f, GlobalSettings.currentScore);
        Assert.Contains("Ollie + 50-50 Grind", Text("Tricks"));
        Assert.Contains("150 pts", Text("Tricks"));
    }

    [Fact]
    public void TokenGives2000AndShowsOneOfFive()
    {
        Do("call ResetGame\nscene game\nframes 135");
        // By frame 135 the rolling skater has passed the token, which is the only score so far.
        Assert.Equal(2000f, GlobalSettings.currentScore);
        Assert.Equal("1/5", Text("Tokens"));
    }

    [Fact]
    public void SlamAfterTheCheckpointRespawnsThereWithOneLifeLess()
    {
        // Rolling into the gap slams at about frame 155; the respawn comes 2 s later.
        Do("call ResetGame\nscene game\nframes 230");
        Assert.Equal("2", Text("Lives"));
        // The respawn puts the skater at x 60, the checkpoint's place rather than the start at x
        // 24.
        Assert.Equal(new Vector3(60, -5.7f, 0), Skater());
    }

    [Fact]
    public void LastLifeLostShowsGameOverAndYesContinuesFromTheCheckpoint()
    {
        // Storing zero lives before the scene loads makes the first slam the last one.
        Do("call ResetGame\nset numberOfLives 0\ncall SaveUserData\nscene game\nframes 200");
        Assert.Equal("GAME OVER!", Text("LevelInfo"));
        Assert.True(Shown("LevelInfo"));
        Do("frames 75");
        Assert.True(Shown("CONTINUE?") && Shown("YES") && Shown("NO"));
        // YES as `show` places it.
        Do("click 183 137\nframes 15");
        // YES restores the starting lives and clears the score, and the skater restarts from the
        // checkpoint.
        Assert.Equal(GlobalSettings.initNumberOfLives, GlobalSettings.numberOfLives);
        Assert.Equal(GlobalSettings.initNumberOfLives.ToString(), Text("Lives"));
        Assert.Equal(0f, GlobalSettings.currentScore);
        Assert.False(Shown("YES"));
        Assert.Equal(new Vector3(60, -5.7f, 0), Skater());
        Do("frames 60");
        Assert.True(Skater().x > 60);
    }

    [Fact]
    public void PauseMenuOpensWithMAndItsItemsActOnAClick()
    {
        Do("call ResetGame\nscene game\nframes 60\nkey M\nframes 1");
        Assert.True(Shown("RESUME GAME") && Shown("NEW GAME") && Shown("MAIN MENU"));
        float x = Skater().x;
        Do("frames 10");
        // With the menu open the skater does not move, so the game is paused.
        Assert.Equal(x, Skater().x);
        // Menu items as `show` places them: RESUME GAME, then MAIN MENU.
        Do("click 240 205\nframes 15");
        Assert.False(Shown("RESUME GAME"));
        Assert.True(Skater().x > x);
        // After reopening the menu, the click at 240 114 hits MAIN MENU, which asks for scene 1
        // and ends the run.
        Do("key M\nframes 1\nclick 240 114\nframes 15");
        Assert.Contains("LoadLevel(1)", output.ToString());
        Assert.True(host.ended);
    }
}

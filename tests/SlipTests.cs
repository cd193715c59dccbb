using UnityEngine;
using Xunit;

public class SlipTests : GameTest
{
    [Fact]
    public void LevelSelectResumeDoesNotFireTheCheckpointItStartsFrom()
    {
        Do("set levelSelectMode true\ncall ResetLevelSelectGame\nset levelSelectCurrentCheckpointXPos 60\n"
            + "set levelSelectCurrentCheckpointYPos -5.7\ncall SaveLevelSelectScore\nscene game\nframes 45");
        Assert.Equal(60f, GlobalSettings.levelSelectCurrentCheckpointXPos);
        Assert.False(host.Find("SoundCheckPoint").audio.isPlaying);
    }

    [Fact]
    public void LevelStartShowsOnlyTheStarForItsProgress()
    {
        Do("call ResetGame\nscene game");
        for (int star = 1; star <= 9; star++)
        {
            Assert.Equal(star == 1, host.Find("GEN_STAR_" + star).renderer.isVisible);
        }
    }

    [Fact]
    public void LevelStartShowsThePushButtonUp()
    {
        Do("call ResetGame\nscene game");
        Assert.True(host.Find("GEN_PUSH_UP").renderer.isVisible);
        Assert.False(host.Find("GEN_PUSH_DOWN").renderer.isVisible);
    }
}

using UnityEngine;
using Xunit;

public class HostTests : GameTest
{
    [Fact]
    public void OllieScoresOnLandingAndShowsInTheTricksText()
    {
        Do("call ResetGame\nscene game\nframes 60\nkey A\nframes 40");
        Assert.Equal(50f, GlobalSettings.currentScore);
        Assert.Contains("Ollie", Text("Tricks"));
        Assert.Contains("50 pts", Text("Tricks"));
    }
}

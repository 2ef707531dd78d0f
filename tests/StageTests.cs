using Xunit;
using static Player;

public class StageTests
{
    /// <summary>
    /// Level 1 loads scene 2, Stage 2.
    /// </summary>
    const string ToStage = "call GameManager GoToLevel 1; wait 0.02; ";

    [Fact]
    public void BlackScreenAndCountdownRunBeforeTheClock()
    {
        // At 0.5 s the countdown shows 3 under full black, at 1.5 s it shows 2 at half fade, and
        // at 3.5 s it shows Go with the clock at zero. At 4.5 s the clock reads 0.4, so timing
        // starts about 4 s after load.
        string[] shows = Shows(Run(ToStage + "wait 0.5; show; wait 1; show; wait 1; show; wait 1; show; wait 1; show; wait 60; show"));
        Assert.Contains("sprite 3 ", Line(shows[0], "Countdown"));
        Assert.Contains("alpha 1 ", Line(shows[0], "BlackScreen"));
        Assert.Contains("sprite 2 ", Line(shows[1], "Countdown"));
        Assert.Contains("alpha 0.5", Line(shows[1], "BlackScreen"));
        Assert.Contains("sprite 1 ", Line(shows[2], "Countdown"));
        Assert.Null(Line(shows[2], "BlackScreen"));
        Assert.Contains("sprite Go ", Line(shows[3], "Countdown"));
        Assert.Contains("\"0'00''00\"", Line(shows[3], "LapTimer"));
        Assert.Null(Line(shows[4], "Countdown"));
        Assert.Contains("\"0'00''4", Line(shows[4], "LapTimer"));
        Assert.Contains("\"1'00''4", Line(shows[5], "LapTimer"));
    }

    [Fact]
    public void OnlyThePlayerFinishesAndStopsTheClock()
    {
        // A checkpoint reaching Finish must not end the stage; only the car does, and a second
        // later the clock still shows the same time.
        string[] shows = Shows(Run(ToStage + "wait 5; touch Finish Checkpoint1; wait 0.5; show; touch Finish Car; wait 0.02; show; wait 1; show"));
        Assert.Null(Line(shows[0], "FinishPanel"));
        Assert.Contains("\"0'01''4", Line(shows[0], "LapTimer"));
        string time = Line(shows[1], "LapTimer").Split('"')[1];
        Assert.Contains("\"" + time + " / 0'00''00 / 0'00''00\"", Line(shows[2], "FinishPanel"));
        Assert.Contains("\"" + time + "\"", Line(shows[2], "LapTimer"));
    }

    [Fact]
    public void FinishLineEndsEveryStageOfARun()
    {
        string[] shows = Shows(Run(ToStage + "wait 5; touch FinishLine Car; wait 0.02; show; "
            + "call GameManager FinishLevelAndGoToNext 100; wait 5; touch FinishLine Car; wait 0.02; show"));
        Assert.DoesNotContain("Error", shows[0] + shows[1]);
        Assert.NotNull(Line(shows[0], "FinishPanel"));
        Assert.StartsWith("3 Stage 3", shows[1]);
        Assert.NotNull(Line(shows[1], "FinishPanel"));
    }

    [Fact]
    public void RetryReloadsTheStageAndNextGoesToTheLogo()
    {
        // retryStage reloads scene 2 with a new countdown.
        string[] shows = Shows(Run(ToStage + "wait 5; call GameInit retryStage; wait 0.02; show; call GameInit nextStage; wait 0.02; show"));
        Assert.StartsWith("2 Stage 2", shows[0]);
        Assert.NotNull(Line(shows[0], "Countdown"));
        Assert.StartsWith("0 Logo", shows[1]);
    }
}

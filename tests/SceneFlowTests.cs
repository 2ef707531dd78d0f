using Xunit;
using static Player;

public class SceneFlowTests
{
    [Fact]
    public void LogoFadesIntoTheMainMenu()
    {
        // At 3.5 s the logo is halfway through its fade; 0.6 s later scene 1, the main menu, has
        // taken over.
        string[] shows = Shows(Run("wait 3.5; show; wait 0.6; show"));
        Assert.Contains("sprite Logo alpha 0.5", Line(shows[0], "Logo"));
        Assert.StartsWith("1 MainMenu 1", shows[1]);
    }

    [Fact]
    public void GameManagerMovesBetweenMenuAndLevels()
    {
        // One prefs value feeds both runs, so the second run starts from what the first one saved.
        string prefs = Prefs();
        string[] shows = Shows(Run("call GameManager QuitToMenu; wait 0.1; call GameManager SelectedTimeTrial 5; call GameManager GoToLevel 3; wait 0.02; show; "
            + "wait 5; call GameManager RestartLevel; wait 0.02; show; call GameManager FinishLevelAndGoToNext 100; wait 0.02; show; "
            + "call GameManager GoToLevel 9; wait 0.02; call GameManager FinishLevelAndGoToNext 100; wait 0.02; show; "
            + "call GameManager GoToLevel 39; call GameManager HasNextLevel; call GameManager GoToLevel 40; call GameManager HasNextLevel; "
            + "call GameManager QuitToMenu; wait 0.02; show", prefs));
        // Scene numbers run one ahead of level numbers: GoToLevel 3 lands on scene 4.
        Assert.StartsWith("4 Stage 4", shows[0]);
        Assert.StartsWith("4 Stage 4", shows[1]);
        Assert.NotNull(Line(shows[1], "Countdown"));
        Assert.StartsWith("5 Stage 5", shows[2]);
        Assert.StartsWith("1 MainMenu 1", shows[3]);
        Assert.Contains("True\nFalse\n", shows[3]);
        Assert.StartsWith("1 MainMenu 1", shows[4]);

        // The choices saved on GoToLevel come back on the next start.
        Assert.Contains("\"TIME TRIAL 5\"", Line(Shows(Run("call GameManager QuitToMenu; wait 0.1; show", prefs))[0], "TimeTrialTitle"));
    }
}

using Xunit;

public class SceneFlowTests
{
    [Fact]
    public void LogoFadesIntoTheMainMenu()
    {
        string output = Player.Run("wait 3.5; show; wait 0.6; show");
        Assert.Contains("scene 0 Logo\nLogo (0, 0, 0) (0, 0, 0) sprite Logo alpha 0.5", output);
        Assert.Contains("scene 1 MainMenu 1", output);
    }
}

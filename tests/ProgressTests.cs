using Xunit;

// Through GameManager in this process, as the game calls it; no scene is loaded here.
public class ProgressTests
{
    static Constants.TimeStruct Time(int minutes, int seconds, int milliseconds)
    {
        return new Constants.TimeStruct { Minutes = minutes, Seconds = seconds, Milliseconds = milliseconds };
    }

    [Fact]
    public void ANewBestTimeIsKeptAndSavedASlowerOneIsNot()
    {
        GameManager game = GameManager.Instance;
        game.SelectedTrack = 3;
        game.Progress.bestTimes[3] = new Constants.TimeStruct();
        Assert.True(game.IsBestTime(Time(3, 30, 0)));
        Assert.False(game.IsBestTime(Time(3, 30, 1)));
        Assert.Equal("3'30''000", GameProgress.LoadFromDisk().bestTimes[3].Stringify());
    }

    [Fact]
    public void OnlyATimeUnderTheTargetUnlocks()
    {
        GameProgress progress = GameManager.Instance.Progress;
        progress.bestTimes = new Constants.TimeStruct[9];
        progress.bestTimes[4] = Time(3, 34, 999);
        progress.bestTimes[6] = Time(3, 10, 0);
        progress.bestTimes[8] = Time(0, 0, 10);
        GameManager.Instance.CheckUnlocks();
        Assert.Equal(new[] { false, true, false, false, false, true, false, false, false }, progress.unlockedTimeTrials);
        Assert.Equal(new[] { false, true, false, false, true, false, false, false, false }, progress.unlockedSingleRace);
        Assert.Equal(new[] { false, true, true, false, false, progress.CheckIfCarBought() }, progress.unlockedCars);
    }

    [Fact]
    public void UpgradeLevelsAreSaved()
    {
        GameManager.Instance.Upgrades.cars[2, 3] = 4;
        GameManager.Instance.Upgrades.Dirty = true;
        GameManager.Instance.SaveProgress();
        Assert.Equal(4, UpgradesProgress.LoadFromDisk().cars[2, 3]);
        Assert.Equal(1, UpgradesProgress.LoadFromDisk().cars[2, 4]);
    }

    [Fact]
    public void AnUpgradeNeedsTheNextLevelsPriceAndALevelBelowFive()
    {
        GameManager game = GameManager.Instance;
        int car = game.SelectedCarSingleRace;
        game.Upgrades.cars[car, 2] = 1;
        game.Upgrades.cars[car, 3] = 5;
        game.MoneyBought = 0;
        game.MoneySpent = 0;
        game.MoneyEarned = 400;
        game.CurrentUpgrade = 4;
        Assert.False(MenuUpgrades.CheckUpgrades(2));
        Assert.Equal(4, game.CurrentUpgrade);
        game.MoneyEarned = 500;
        Assert.True(MenuUpgrades.CheckUpgrades(2));
        Assert.Equal(2, game.CurrentUpgrade);
        Assert.False(MenuUpgrades.CheckUpgrades(3));
        Assert.Equal(2, game.CurrentUpgrade);
    }

    [Fact]
    public void ACoinsRecordOffTheHundredsOrWithAnotherPrefixLoadsEmpty()
    {
        Assert.Equal(1200, CoinsProgress.FromString("TimeDifferences:1000.500.300.1200").Money);
        Assert.Equal(0, CoinsProgress.FromString("TimeDifferences:1000.550.300.1250").Money);
        Assert.Equal(0, CoinsProgress.FromString("Coins:1000.500.300.1200").Money);
    }
}

using Invector.CharacterController;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void LastMissionWinsTheLevelAndFreezesTime()
    {
        Load(1, level: 1);
        var gm = Find<GameManager>("GameManager");
        gm.MissionIncrement();
        Run(1.9f);
        Assert.False(Shown("Winner"));
        Run(0.2f);
        Assert.True(Shown("Winner"));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.Equal(1, Time.timeScale);
        Run(2f);
        Assert.Equal(0, Time.timeScale);
    }
}

using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : PlayTest
{
    [Fact]
    public void LoadingCountsUpAndOpensTheGame()
    {
        Start();
        Assert.Contains("ProgressTxt: 25", Screen);
        Assert.Contains("ProgressTxt: 50", Screen);
        Assert.Equal("Game", Engine.ActiveScene);
        Assert.NotNull(Find<CharCtrl>());
    }
}

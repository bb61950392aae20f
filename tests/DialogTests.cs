using UnityEngine;
using Xunit;

public class DialogTests : Play
{
    [Fact]
    public void YesInTheHomeQuitBoxQuitsTheGame()
    {
        Start();
        Do("click GameManager ButQuitClick");
        Assert.Contains("boxes: BoxQuitGame", Do("show"));

        Assert.False(Program.Run("click GameManager ButYesQuitClick"));
        Assert.True(Driver.QuitRequested);
    }
}

using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
    [Fact]
    public void NewGameGoesThroughLoadingToRoleChoice()
    {
        Play("wait 0.5");
        Assert.DoesNotContain("NewGame", Screen);
        Play("wait 0.6");
        Assert.Contains("NewGame", Screen);
        Play("click Canvas/SelectPanel/NewGame", "wait 0.1");
        Assert.StartsWith("scene 02_ChooseRole", Screen);
    }
}

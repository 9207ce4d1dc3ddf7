using Xunit;

public class JobTests
{
    [Fact]
    public void MenuPlayPanelSlidesAndNewGameLoadsHangar()
    {
        Play.Menu();
        Play.Do("click mainMenu.Jugar");
        Assert.Contains("play [playIn]", Game.Show());
        Play.Do("click mainMenu.Jugar");
        Assert.Contains("play [playOut]", Game.Show());
        Play.Do("click mainMenu.NG", "wait 1");
        Assert.NotNull(Play.Get<Nave2>());
    }
}

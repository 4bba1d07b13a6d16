using Xunit;

public class TitleTests : GameTest
{
    [Fact]
    public void Title_boots_and_waits_for_a_tap()
    {
        var screen = Run("show");
        Assert.Contains("scene Title", screen);
        Assert.Contains("UiTapToStart", screen);
    }
}

/*
 * The test opens the rank screen and taps the Level tab: its toggle turns on, the Fight toggle
 * turns off, and only the Level tab's content exists.
 */
using Xunit;

// NGUI's widgets as the screens use them: a tab bar's toggles, one group.
public class NguiTests
{
    static bool On(string path)
    {
        return GameHost.Find(path).GetComponent<UIToggle>().value;
    }

    [Fact]
    public void OneTapOnARankTabShowsItAndTurnsTheOneBeforeOff()
    {
        TestGame.ToMainUI();
        GameHost.Click("MainUI/Btns_Right/UIgridTwo/Rank");
        Assert.NotNull(TestGame.WaitFor("Rank/Tab/Fight"));

        GameHost.Click("Rank/TabBtn/Level");
        Assert.True(On("Rank/TabBtn/Level"));
        Assert.False(On("Rank/TabBtn/Fight"));
        Assert.NotNull(GameHost.Find("Rank/Tab/Level"));
        Assert.Null(GameHost.Find("Rank/Tab/Fight"));

        // A second tap on the tab that is already active leaves its toggle on instead of switching
        // it off.
        GameHost.Click("Rank/TabBtn/Level");
        Assert.True(On("Rank/TabBtn/Level"));
    }
}

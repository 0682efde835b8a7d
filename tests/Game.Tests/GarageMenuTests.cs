/*
 * Checks that the title menu's exit button records an activity quit and requests a quit, and that
 * reloading the Garage opens the panel named by GameMgr.backPanel (car screen or map) instead of
 * the title menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

// The title menu's exit and where the Garage opens when a race sends the player back.
public class GarageMenuTests
{
    [Fact]
    public void ExitAsksTheActivityToQuit()
    {
        Fresh();
        Click("btnExit");
        Assert.Contains("activity quit", Engine.Events);
        Assert.True(Engine.QuitRequested);
        NoErrors();
    }

    [Fact]
    public void BackFromARaceOpensTheCarScreenOrTheMap()
    {
        Fresh();
        Click("btnPlay");
        // backPanel is set before each LoadScene, so the freshly loaded Garage opens on that
        // panel.
        GameMgr.backPanel = BackPanel.Cars;
        SceneManager.LoadScene("Garage");
        Wait(1);
        Assert.False(Shown("btnPlay"));
        Assert.Equal("弗雷克", Text("txtCarName"));
        Assert.True(Shown("btnSign"));
        GameMgr.backPanel = BackPanel.Map;
        SceneManager.LoadScene("Garage");
        Wait(1);
        Assert.False(Shown("btnPlay"));
        Assert.Equal("南欧", Text("levelName"));
        Assert.Equal("1-新赛车手的出现", Text("txtEpisodeName"));
        NoErrors();
    }
}

// Test helper: starts a race and drives the player's car as a person would: each frame it holds
// the steer button on the side of the next rank waypoint (a finger on GameView's buttons) and,
// when asked, taps the big nitro whenever no boost runs.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class RaceDriver
{
    public static GameControll Race { get { return GameMgr.Instance.gameControll; } }
    public static RCC_AICarController Me { get { return Race.playerAICarControll; } }

    /// <summary>Loads the race scene of map i (unlocked first) and runs the intro and countdown.</summary>
    public static GameControll Start(int map)
    {
        MapManager.Instance.mapList[map].Locked = false;
        MapManager.Instance.currentMap = MapManager.Instance.mapList[map];
        SceneManager.LoadScene(MapManager.Instance.currentMap.sceneId.ToString());
        Countdown();
        return Race;
    }

    /// <summary>Runs the loaded race scene until GameMgr.GameStart has started the race.</summary>
    public static void Countdown()
    {
        for (int i = 0; i < 600 && (Race == null || !Race.start); i++) Engine.Step();
    }

    /// <summary>Drives until the race is over, or for the given seconds, or until stop says so.</summary>
    public static void Drive(float seconds = 60, bool nitro = false, Func<bool> stop = null)
    {
        for (int i = 0; i < seconds * 30 && !Race.over && (stop == null || !stop()); i++)
        {
            Vector3 next = Me.transform.InverseTransformPoint(GamePlay.Instance.rankWay.waypoints[Me.nextRankWaypoint].position);
            float angle = Mathf.Atan2(next.x, next.z) * Mathf.Rad2Deg;
            Hold("btnSteerLeft", angle < -3);
            Hold("btnSteerRight", angle > 3);
            if (nitro && !Race.useFull && PlayerManager.Instance.Nos > 0) GameHost.Click("btnUseFull");
            Engine.Step();
        }
    }

    static void Hold(string button, bool down)
    {
        if (down) GameHost.Down(button); else GameHost.Up(button);
    }
}

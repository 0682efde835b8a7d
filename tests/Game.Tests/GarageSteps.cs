// Test helper for the Garage tests: the car screen reached as a player does, and what the
// message window shows.
using UnityEngine;
using Xunit;
using static Play;

public static class Garage
{
    /// <summary>A fresh start, tapped through the title menu to the car screen, its fade-ins done.</summary>
    public static string Cars(string dataDir = null)
    {
        dataDir = Fresh(dataDir);
        Click("btnPlay");
        Wait(1.5f);
        return dataDir;
    }

    public static string Toast { get { return Text("txtMessageTuSi"); } }
    public static string Dialog { get { return Text("txtMessageTanKuang"); } }
    public static int Coins { get { return PlayerManager.Instance.Coins; } }
    public static int Diamonds { get { return PlayerManager.Instance.Tickets; } }
    public static int Nos { get { return PlayerManager.Instance.Nos; } }

    /// <summary>No errors but the shop's own debug lines, which it logs as errors (ShopView.cs:122,412,425).</summary>
    public static void NoErrorsButShopLogs()
    {
        Assert.DoesNotContain(Engine.Errors, e => e != "ShowShopPanel" && e != "adsButton" && e != "FreeGetCoin");
    }
}

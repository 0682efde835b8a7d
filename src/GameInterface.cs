using UnityEngine;

/// <summary>
/// Entry point the ad layer calls to pay out a reward; GameContext registers GameInterfaceImp here.
/// </summary>
public abstract class GameInterface
{
    public static GameInterface gameInterface;

    public void SetInterface(GameInterface gi)
    {
        gameInterface = gi;
    }

    public abstract void AddCoins(int num);
}

// Stand-in for GameCenterBinding of the Prime31 GameCenter plug-in: Game Center is not available
// here, no player is authenticated; calls are printed.
using UnityEngine;

public class GameCenterBinding
{
    public static bool isGameCenterAvailable()
    {
        return false;
    }

    public static bool isPlayerAuthenticated()
    {
        return false;
    }

    public static void authenticateLocalPlayer()
    {
        Debug.Log("GameCenterBinding.authenticateLocalPlayer: Game Center is not available");
    }
}

// Stand-in for GameCenterBinding of the GameCenter plug-in (a sign-in service, not rebuilt): Game
// Center is available on the iPhone platform only; authenticateLocalPlayer signs the local player
// in at once; the leaderboard dialog and reported achievements are printed.
using UnityEngine;

public class GameCenterBinding
{
    private static bool _playerAuthenticated;

    public static bool isGameCenterAvailable()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer;
    }

    public static bool isPlayerAuthenticated()
    {
        return _playerAuthenticated;
    }

    public static void authenticateLocalPlayer()
    {
        _playerAuthenticated = isGameCenterAvailable();
        Debug.Log("GameCenterBinding.authenticateLocalPlayer: " + (_playerAuthenticated ? "signed in" : "Game Center is not available"));
    }

    public static void showLeaderboard()
    {
        Debug.Log("GameCenterBinding.showLeaderboard: the leaderboard dialog is shown");
    }

    public static void reportAchievement(string achievementId, float percentComplete)
    {
        Debug.Log(string.Format("GameCenterBinding.reportAchievement: {0} {1}%", achievementId, percentComplete));
    }
}

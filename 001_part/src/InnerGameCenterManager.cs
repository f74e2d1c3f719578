using UnityEngine;

/// <summary>
/// The game's access to Game Center: the leaderboard dialog needs an available Game Center and a
/// signed-in player, and asks the player to sign in first.
/// </summary>
public static class InnerGameCenterManager
{
    public static void ShowGameCenterDialog()
    {
        if (!GameCenterBinding.isGameCenterAvailable())
        {
            Debug.Log("Game Center is not available");
            return;
        }
        if (!GameCenterBinding.isPlayerAuthenticated())
        {
            GameCenterBinding.authenticateLocalPlayer();
        }
        if (GameCenterBinding.isPlayerAuthenticated())
        {
            GameCenterBinding.showLeaderboard();
        }
    }
}

/*
 * Returns to the menu level after saving the current game state into GamePlay.MenuGameState and
 * clearing GameExitFromMenu.
 */
using UnityEngine;

public class ButtonMenuEndMissionEscape : BlinkingButton {

    protected override void Action() {
        GamePlay.GameExitFromMenu = false;

        GamePlay.MenuGameState = GamePlay.State;

        Main.LoadMenuLevel();
    }
}

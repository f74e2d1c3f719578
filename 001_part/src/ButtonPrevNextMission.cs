using System.Collections;
using UnityEngine;

/// <summary>
/// Previous or next mission button of the mission selection menu (next when IsNextMode). It moves
/// the shown mission card off screen (to the left for next, to the right for previous), brings the
/// neighbouring card to the screen centre and makes it the planet's current mission.
/// </summary>
public class ButtonPrevNextMission : ButtonBase
{
    /// <summary>
    /// True: shows the next mission; false: the previous one.
    /// </summary>
    public bool IsNextMode;

    /// <summary>
    /// Seconds (real time) the cards take to move.
    /// </summary>
    public float SlideTime = 0.5f;

    protected override void Action()
    {
        MenuMissionSelection menu = MenuMissionSelection.Instance;
        if (menu == null)
        {
            return;
        }
        ChangeMissionPreview(menu.PlanetType, menu.GetComponentsInChildren<MenuMissionDetails>());
    }

    /// <summary>
    /// Shows the next (or previous) of the planet's mission cards, given in mission order; nothing
    /// happens at the last (or first) one.
    /// </summary>
    public void ChangeMissionPreview(PlanetType planetType, MenuMissionDetails[] previews)
    {
        int currentIndex = MenuMissionSelection.GetCurrentPlanetMissionIndex(planetType);
        int newIndex = IsNextMode ? currentIndex + 1 : currentIndex - 1;
        if (previews == null || newIndex < 0 || newIndex >= previews.Length)
        {
            return;
        }

        Vector3 centre = new Vector3(Const.ScreenWidth / 2, Const.ScreenHeight / 2, 0f);
        // The card leaves on the side the finger moves to; the new one comes from the other side.
        Vector3 leaving = new Vector3(IsNextMode ? -Const.ScreenWidth * 2 : Const.ScreenWidth * 2, Const.ScreenHeight / 2, 0f);
        Vector3 entering = new Vector3(IsNextMode ? Const.ScreenWidth * 2 : -Const.ScreenWidth * 2, Const.ScreenHeight / 2, 0f);

        if (currentIndex >= 0 && currentIndex < previews.Length)
        {
            Move(previews[currentIndex].gameObject, leaving);
        }
        previews[newIndex].transform.position = entering;
        Move(previews[newIndex].gameObject, centre);

        MenuMissionSelection.CurrentPlanetMissionIndex = newIndex;
        MenuMissionSelection.SetCurrentPlanetMissionIndex(planetType, newIndex);
    }

    private void Move(GameObject card, Vector3 position)
    {
        iTween.Stop(card);
        Hashtable h = new Hashtable();
        h.Add("position", position);
        h.Add("time", SlideTime);
        h.Add("easetype", iTween.EaseType.easeOutQuad);
        h.Add("ignoretimescale", true);
        iTween.MoveTo(card, h);
    }
}

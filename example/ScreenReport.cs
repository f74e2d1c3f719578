/*
 * Prints to the writer a text picture of the screen. Print lists each menu whose container is
 * alive and that is active or shown, then under it the buttons and loose texts that MenuOf assigns
 * to it. Next come the tap-taking scene objects inside the game camera's view, then the open alert
 * and the OnGUI lines. GUI positions go through Point to screen pixels, and every number goes
 * through Format.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The `screen` command: what the device would show: the scene, the live menus with their buttons
/// (screen position to tap, size, state, text) and texts, the scene objects that take taps (planets,
/// build places), the open alert and the OnGUI lines.
/// </summary>
public static class ScreenReport
{
    public static void Print(TextWriter output)
    {
        output.WriteLine("scene {0} (level {1}), time {2}, timeScale {3}", Application.loadedLevelName, Application.loadedLevel,
            Format(Time.time), Format(Time.timeScale));
        // Menus whose container is gone are dropped. The list is built once and filtered again for
        // active or shown menus.
        var menus = Object.FindObjectsOfType(typeof(MenuBase)).Cast<MenuBase>()
            .Where(menu => menu.ParentContainer != null && menu.ParentContainer.alive).ToList();
        foreach (MenuBase menu in menus.Where(menu => menu.IsActive || menu.IsShown))
        {
            output.WriteLine("menu {0}{1}", menu.MenuName, menu.IsActive ? "" : " (inactive)");
            // Every live button in the scene is tested against each printed menu. The button's own
            // ParentMenu wins over its hierarchy in MenuOf.
            foreach (ButtonBase button in Object.FindObjectsOfType(typeof(ButtonBase)).Cast<ButtonBase>()
                .Where(button => button.ParentContainer != null && button.ParentContainer.alive && MenuOf(button.transform, button.ParentMenu) == menu))
            {
                Vector2 size = button.TouchSize;
                output.WriteLine("  button {0} at {1} size {2}x{3} {4}{5}", ContainerComponent.GetSourceName(button.name),
                    Point(button.transform.position), Format(size.x), Format(size.y), button.State, Quote(button.Text, button.SubText));
            }
            // Passing null lets the hierarchy decide the text's menu. Texts under a ButtonBase are
            // skipped because the button's line already quotes them.
            foreach (ToolkitTextComponent text in Object.FindObjectsOfType(typeof(ToolkitTextComponent)).Cast<ToolkitTextComponent>()
                .Where(text => text.ParentContainer != null && text.ParentContainer.alive && MenuOf(text.transform, null) == menu
                    && !IsInButton(text.transform)))
            {
                output.WriteLine("  text{0} at {1}", Quote(text.Text, null), Point(text.transform.position));
            }
        }
        Camera gameCamera = CameraGame.Get();
        // The camera check sits inside Where, so no touchable is printed when CameraGame.Get()
        // returns null.
        foreach (MonoBehaviour touchable in Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>()
            .Where(behaviour => behaviour is IColliderController && gameCamera != null))
        {
            Vector3 viewport = gameCamera.WorldToViewportPoint(touchable.transform.position);
            // z > 0 keeps points in front of the camera, and x and y in 0..1 keep those inside the
            // view. For example, viewport (0.5, 0.25) on a 1024x768 screen prints (512, 192).
            if (viewport.z > 0f && viewport.x >= 0f && viewport.x <= 1f && viewport.y >= 0f && viewport.y <= 1f)
            {
                output.WriteLine("touchable {0} at ({1}, {2})", ContainerComponent.GetSourceName(touchable.name),
                    Format(viewport.x * Screen.width), Format(viewport.y * Screen.height));
            }
        }
        if (EtceteraBinding.AlertTitle != null)
        {
            output.WriteLine("alert \"{0}\" \"{1}\" buttons: {2}", EtceteraBinding.AlertTitle, EtceteraBinding.AlertMessage,
                string.Join(", ", EtceteraBinding.AlertButtons));
        }
        foreach (string line in Host.GuiLines)
        {
            output.WriteLine("gui " + line);
        }
    }

    /// <summary>The menu an object belongs to: the given one, else the nearest up its hierarchy.</summary>
    private static MenuBase MenuOf(Transform transform, MenuBase given)
    {
        if (given != null)
        {
            return given;
        }
        // The walk starts at the object itself, so a component on the same object counts.
        for (Transform current = transform; current != null; current = current.parent)
        {
            var menu = current.GetComponent<MenuBase>();
            if (menu != null)
            {
                return menu;
            }
        }
        return null;
    }

    /// <summary>Whether a text is a button's own (those are printed with the button).</summary>
    private static bool IsInButton(Transform transform)
    {
        for (Transform current = transform; current != null; current = current.parent)
        {
            if (current.GetComponent<ButtonBase>() != null)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>A GUI-space position as the screen point to tap.</summary>
    private static string Point(Vector3 guiPosition)
    {
        // Both axes are scaled by the same height ratio, so x and y keep their proportion.
        float toScreen = Screen.height / Const.ScreenHeight;
        return string.Format("({0}, {1})", Format(guiPosition.x * toScreen), Format(guiPosition.y * toScreen));
    }

    private static string Quote(string text, string subText)
    {
        // Text "Buy" with subtext "x2" gives ` "Buy / x2"`. When both are empty, nothing is
        // appended. Newlines become spaces to keep one item per output line.
        string shown = string.IsNullOrEmpty(subText) ? text : text + " / " + subText;
        return string.IsNullOrEmpty(shown) ? "" : " \"" + shown.Replace("\n", " ") + "\"";
    }

    private static string Format(float value)
    {
        // Prints at most two decimals and no trailing zeros, for example 12.5 or 3. The invariant
        // culture keeps the dot as decimal separator on any locale.
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }
}

/*
 * In-process tests of the menu, button and pool rules, run on engine objects rather than through
 * the game program. Each test starts from World.New() and builds a prefab with Build.Prefab and
 * Build.Add. It then takes an instance from ObjectPool and wakes it at a position before driving
 * it. The button test feeds touches by hand, the menu test stacks shown menus to see which ones
 * receive touches, and the pool test advances frames with Host.Frames to pass a limiter's
 * interval.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules of the menus, buttons and pool that every job's screens rest on.</summary>
public class FrameworkRulesTests
{
    /// <summary>
    /// Counts its Action calls, so the test can tell which touch sequences made the button act.
    /// </summary>
    private sealed class CountingButton : ButtonBase
    {
        public int Actions;

        protected override void Action()
        {
            Actions++;
        }
    }

    [Fact]
    public void ButtonActsOnATouchReleasedInsideItAndNotWhenDisabledOrLocked()
    {
        World.New();
        GameObject prefab = Build.Prefab("Button");
        // A 100x50 button woken at (200, 100): the test expects (240, 120) to be inside it, and
        // (260, 100), 60 from the center on x, to be outside it.
        Build.Add<CountingButton>(prefab, "ButtonSize", new Vector2(100f, 50f));
        Container container = ObjectPool.Get(prefab);
        container.WakeUp(new Vector3(200f, 100f, 0f));
        var button = (CountingButton)container.Button;

        button.ProcessTouch(new Vector2(240f, 120f), TouchPhase.Began);
        button.ProcessTouch(new Vector2(240f, 120f), TouchPhase.Ended);
        Assert.Equal(1, button.Actions);

        // Pressed inside, released outside: cancelled.
        button.ProcessTouch(new Vector2(200f, 100f), TouchPhase.Began);
        button.ProcessTouch(new Vector2(260f, 100f), TouchPhase.Ended);
        Assert.Equal(1, button.Actions);

        // Each of the two states gets a full press and release inside the button, and the count
        // staying at 1 shows that neither state acts.
        foreach (ButtonState state in new[] { ButtonState.Disabled, ButtonState.Locked })
        {
            button.State = state;
            button.ProcessTouch(new Vector2(200f, 100f), TouchPhase.Began);
            button.ProcessTouch(new Vector2(200f, 100f), TouchPhase.Ended);
        }
        Assert.Equal(1, button.Actions);
    }

    [Fact]
    public void BlockingMenuTakesTheTouchesOfTheMenusShownBeforeIt()
    {
        World.New();
        // Blocking menus are tracked statically, so any left by an earlier test are cleared before
        // the counts are checked.
        MenuBase.ClearBlockingMenus();
        MenuBase under = ShownMenu("MenuUnder", false);
        MenuBase popup = ShownMenu("MenuPopup", true);

        Assert.True(MenuBase.IsAnyBlockingMenuActive);
        Assert.Equal("MenuPopup", MenuBase.HighestBlockingMenuName);
        Assert.False(under.ReceivesTouches);
        Assert.True(popup.ReceivesTouches);

        // A menu shown after the blocking one is above it; hiding the blocking one frees the rest.
        MenuBase later = ShownMenu("MenuLater", false);
        Assert.True(later.ReceivesTouches);
        popup.Hide();
        Assert.False(MenuBase.IsAnyBlockingMenuActive);
        Assert.True(under.ReceivesTouches);
    }

    [Fact]
    public void LimitedPoolHandsOutANewContainerAtOnceAndThenKeepsItsInterval()
    {
        World.New();
        GameObject prefab = Build.Prefab("Puff");
        // Limits of 2 and an interval of 0.5: a second Get straight after the first returns null,
        // and 30 more frames are enough for the next Get to succeed.
        Build.Add<ObjectPoolLimiter>(prefab, "_limitIPad1", 2, "_limitIPad2", 2, "TimeInterval", 0.5f);
        Host.Frames(30);

        Assert.NotNull(ObjectPool.Get(prefab));
        Assert.Null(ObjectPool.Get(prefab));
        Host.Frames(30);
        Assert.NotNull(ObjectPool.Get(prefab));
    }

    private static MenuBase ShownMenu(string name, bool blocking)
    {
        GameObject prefab = Build.Prefab(name);
        // Builds a menu with its appear animation off, blocking or not as asked, then shows it and
        // returns the MenuBase of the pooled, woken container.
        Build.Add<MenuBase>(prefab, "IsBlockingMenu", blocking, "animateAppear", false);
        Container menu = ObjectPool.Get(prefab);
        menu.WakeUp(Vector3.zero);
        menu.Menu.Show();
        return menu.Menu;
    }
}

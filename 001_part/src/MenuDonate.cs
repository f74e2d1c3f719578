using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The donate menu: its buttons (TriggerButtons) buy the Products through PurchaseManager.Donate,
/// one product per button in order; the button after them, and Escape, go back: to the planets
/// menu in the main menu scene, else into the mission (its end screen once the mission is over,
/// else the build menu). Precursor records which menu opened it.
/// </summary>
public class MenuDonate : MenuBase
{
    public enum PrecursorType
    {
        GamePaused,
        Planets
    }

    public static PrecursorType Precursor;

    public StoreProducts[] Products;

    private void Update()
    {
        if (IsActive && Input.GetKeyDown(KeyCode.Escape))
        {
            Back();
        }
    }

    protected override void PostWakeUp()
    {
        base.PostWakeUp();
        foreach (Container button in buttons)
        {
            button.myGameObject.GetComponent<TriggerButton>().Trigger += OnButtonTrigger;
        }
    }

    protected override void PostHibernate()
    {
        foreach (Container button in buttons)
        {
            button.myGameObject.GetComponent<TriggerButton>().Trigger -= OnButtonTrigger;
        }
        base.PostHibernate();
    }

    private void OnButtonTrigger(object sender, EventArgs e)
    {
        int index = Array.FindIndex(buttons, x => x.myGameObject == ((TriggerButton)sender).gameObject);
        if (index < Products.Length)
        {
            PurchaseManager.Donate(Products[index]);
        }
        else
        {
            Back();
        }
    }

    private static void Back()
    {
        myGUI.HideMenu("MenuDonate");
        if (Application.loadedLevel == 0)
        {
            myGUI.ShowMenu("MenuPlanets");
        }
        else if (GamePlay.State == GameState.Win || GamePlay.State == GameState.Loose)
        {
            myGUI.ShowMenu("MenuEndMission");
        }
        else
        {
            myGUI.ShowMenu("MenuBuildTurret");
        }
    }

    public override void Command(Hashtable args)
    {
    }
}

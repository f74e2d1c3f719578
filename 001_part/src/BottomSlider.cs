using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The row of buttons at the bottom of a main-scene sliding menu (the type of
/// MainSceneSlidingMenu.BottomSlider). Its buttons are made from ButtonPrefabs when the menu is
/// created and woken HiddenOffsetY below their ButtonPositions (relative to the menu); they slide
/// up into place when the menu is shown and back down when it is hidden. StartBlinking and
/// StopBlinking blink the button at BlinkingButtonIndex (a BlinkingButton).
/// </summary>
[Serializable]
public class BottomSlider
{
    /// <summary>
    /// Prefabs of the slider's buttons, in order.
    /// </summary>
    public GameObject[] ButtonPrefabs;

    /// <summary>
    /// Positions of the buttons relative to the menu while the slider is shown.
    /// </summary>
    public Vector2[] ButtonPositions;

    /// <summary>
    /// How far (y, GUI units) below its position a button waits while the slider is hidden.
    /// </summary>
    public float HiddenOffsetY = -150f;

    /// <summary>
    /// Seconds (real time) a slide takes.
    /// </summary>
    public float SlideTime = 0.3f;

    /// <summary>
    /// Index of the button StartBlinking blinks; -1 for the last one.
    /// </summary>
    public int BlinkingButtonIndex = -1;

    private List<Container> _buttons = new List<Container>();
    private Transform _parent;

    /// <summary>
    /// The slider's buttons, in the order of ButtonPrefabs.
    /// </summary>
    public IEnumerable<Container> Buttons
    {
        get { return _buttons; }
    }

    /// <summary>
    /// Makes the buttons under the menu.
    /// </summary>
    public void Init(Transform parent)
    {
        _parent = parent;
        _buttons = new List<Container>();
        if (ButtonPrefabs == null)
        {
            return;
        }
        foreach (GameObject prefab in ButtonPrefabs)
        {
            if (prefab == null)
            {
                continue;
            }
            Container button = ObjectPool.Get(prefab);
            button.myTransform.parent = parent;
            _buttons.Add(button);
        }
    }

    /// <summary>
    /// Wakes the buttons at their hidden places.
    /// </summary>
    public void WakeUp()
    {
        for (int i = 0; i < _buttons.Count; i++)
        {
            _buttons[i].WakeUp(_parent, HiddenPosition(i));
        }
    }

    /// <summary>
    /// Disables the buttons.
    /// </summary>
    public void Hibernate()
    {
        foreach (Container button in _buttons)
        {
            iTween.Stop(button.myGameObject);
            button.Disable();
        }
    }

    /// <summary>
    /// Slides the buttons up to their positions.
    /// </summary>
    public void SlideIn()
    {
        for (int i = 0; i < _buttons.Count; i++)
        {
            Slide(_buttons[i], ShownPosition(i));
        }
    }

    /// <summary>
    /// Slides the buttons down to their hidden places.
    /// </summary>
    public void SlideOut()
    {
        for (int i = 0; i < _buttons.Count; i++)
        {
            Slide(_buttons[i], HiddenPosition(i));
        }
    }

    public void StartBlinking()
    {
        BlinkingButton button = GetBlinkingButton();
        if (button != null)
        {
            button.Blinker.Blink(0f);
        }
    }

    public void StopBlinking()
    {
        BlinkingButton button = GetBlinkingButton();
        if (button != null)
        {
            button.Blinker.StopBlink(0f);
        }
    }

    private BlinkingButton GetBlinkingButton()
    {
        int index = BlinkingButtonIndex < 0 ? _buttons.Count - 1 : BlinkingButtonIndex;
        if (index < 0 || index >= _buttons.Count)
        {
            return null;
        }
        return _buttons[index].myGameObject.GetComponent<BlinkingButton>();
    }

    private Vector3 ShownPosition(int index)
    {
        Vector2 position = ButtonPositions != null && index < ButtonPositions.Length ? ButtonPositions[index] : Vector2.zero;
        return new Vector3(position.x, position.y, 0f);
    }

    private Vector3 HiddenPosition(int index)
    {
        return ShownPosition(index) + new Vector3(0f, HiddenOffsetY, 0f);
    }

    private void Slide(Container button, Vector3 localPosition)
    {
        if (!button.alive)
        {
            return;
        }
        iTween.Stop(button.myGameObject);
        Hashtable h = new Hashtable();
        h.Add("position", localPosition);
        h.Add("time", SlideTime);
        h.Add("easetype", iTween.EaseType.easeOutQuad);
        h.Add("islocal", true);
        h.Add("ignoretimescale", true);
        iTween.MoveTo(button.myGameObject, h);
    }
}

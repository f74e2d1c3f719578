using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Displays an integer with one pooled digit object per configured prefab. Init takes one container
/// per prefab from ObjectPool and keeps it for the life of the counter; WakeUp lines the digits up
/// under this transform; Hibernate disables them without returning them to the pool; SetNumber
/// fills the digits right-aligned.
/// </summary>
public class CounterController : ContainerComponent
{
    public GameObject[] DigitsAnimatedGameObjects;
    public int InitialNumber;

    private List<Container> digitsAnimatedContainers = new List<Container>();
    private List<AnimatedDigit> animatedDigits = new List<AnimatedDigit>();

    public override void Init_DontCallMeManually()
    {
        foreach (GameObject digitPrefab in DigitsAnimatedGameObjects)
        {
            Container container = ObjectPool.Get(digitPrefab);
            digitsAnimatedContainers.Add(container);
            animatedDigits.Add(container.myTransform.GetComponent<AnimatedDigit>());
        }
   }

    public override void WakeUp_DontCallMeManually()
    {
        for (int i = 0; i < digitsAnimatedContainers.Count; i++)
        {
            // Digit i is offset along x by its own width times i, e.g. widths of 0.5 give offsets
            // 0, 0.5 and 1.0.
            digitsAnimatedContainers[i].WakeUp(this.myTransform, this.myTransform.position + new Vector3(animatedDigits[i].UvCoordinates.width * i, 0f, 0f));
        }
    }

    public override void Hibernate_DontCallMeManually()
    {
        foreach (Container container in digitsAnimatedContainers)
        {
            container.Disable();
        }
    }

    public void SetNumber(float number)
    {
        // The cast truncates toward zero, so 42.9 shows as 42.
        char[] symbols = ((int)number).ToString().ToCharArray();
        for (int i = 0; i < animatedDigits.Count; i++)
        {
            int symbol = 0;
            if (i < symbols.Length)
            {
                symbol = int.Parse(symbols[symbols.Length - i - 1].ToString());
            }
            // Digits are filled from the right: with three slots and 42, slot 2 gets 2, slot 1
            // gets 4 and slot 0 gets 0, showing 042; higher digits beyond the slot count are
            // dropped.
            animatedDigits[animatedDigits.Count - i - 1].SetDigit(symbol);
        }
       
    }
}

/*
 * Turns touches on a planet's collider into a planet choice. A drag that moves more than 5 units,
 * or that reports null args, cancels the click until the next touch-down. On release, OrbitRotator
 * uses PlanetType only while MenuPlanets is active and neither MenuContentUnlocked nor
 * MenuLoadGame is.
 */
using UnityEngine;

public class ButtonSelectPlanet : MonoBehaviour, IColliderController
{
    public PlanetType PlanetType;
    public Vector3 BestCameraPositionForPlanet;
    
    private bool m_CancelClick = false;
	
    public void OnTouchCancel()
    {
    }

    public void OnTouchDown()
    {
        m_CancelClick = false;
    }

    public void OnTouchUp()
    {
        if (m_CancelClick)
        {
            return;
        }
        
        if (!myGUI.IsActiveMenu("MenuPlanets"))
        {
            return;
        }
        
        if (myGUI.IsActiveMenu("MenuContentUnlocked"))
        {
            return;
        }
        
        if (myGUI.IsActiveMenu("MenuLoadGame"))
        {
            return;
        }

        OrbitRotator.Instance.UsePlanet(PlanetType);
    }

    public void OnTouchDrag(TouchEventArgs eventArgs)
    {
        if (eventArgs == null)
        {
            m_CancelClick = true;
            return;
        }
        
        // A delta of exactly 5 still counts as a tap.
        if (eventArgs.DeltaPosition.magnitude > 5f)
        {
            m_CancelClick = true;
        }
    }
}

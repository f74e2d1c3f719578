using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A spot on the map where one tower can be built. Touching it while a turret is being placed
/// picks it in the build menu (MenuBuildTurret).
/// </summary>
public class BuildPlace : MonoBehaviour, IColliderController
{
    private static readonly List<BuildPlace> _places = new List<BuildPlace>();

    /// <summary>
    /// The tower standing here, or null; the tower's TowerController clears it when it leaves.
    /// </summary>
    public Container Tower;

    /// <summary>
    /// Forgets the places of the previous scene; the new map's places register as they are created.
    /// </summary>
    public static void Reset()
    {
        _places.Clear();
    }

    /// <summary>
    /// The first registered place without a tower, or null.
    /// </summary>
    public static BuildPlace FirstFree()
    {
        foreach (BuildPlace place in _places)
        {
            if (place.Tower == null)
            {
                return place;
            }
        }
        return null;
    }

    private void Awake()
    {
        _places.Add(this);
    }

    public void OnTouchUp()
    {
        myGUI.Command(iTween.Hash("BuildPlace", this));
    }

    public void OnTouchDown()
    {
    }

    public void OnTouchCancel()
    {
    }

    public void OnTouchDrag(TouchEventArgs eventArgs)
    {
    }
}

/*
 * Base class for scripts that live on pooled containers: Container assigns the parent container
 * and transform, then calls the Init hook once at creation and the WakeUp and Hibernate hooks on
 * every activation and deactivation. Static helpers convert between a prefab name and its
 * instantiated name by adding or removing the (Clone) suffix.
 */
using UnityEngine;

public abstract class ContainerComponent : MonoBehaviour
{
    public static readonly string CLONE_KEY = "(Clone)";

    public abstract void Init_DontCallMeManually();
    public abstract void WakeUp_DontCallMeManually();
    public abstract void Hibernate_DontCallMeManually();
    
    protected Container parentContainer;
    protected Transform myTransform;

    public void SetParentContainer_DontCallMeManually(Container parent)
    {
        parentContainer = parent;
        myTransform = transform;
    }

    public Container ParentContainer { get { return parentContainer; } }

    public void ReturnToPool() { parentContainer.ReturnToPool(); }

    /// <summary>
    /// E.g. Tank becomes Tank(Clone).
    /// </summary>
    public static string GetRealName(string sourceName) { return string.Format("{0}{1}", sourceName, CLONE_KEY); }

    public static string GetSourceName(string realName){
        // Replace removes every occurrence of the suffix, and Trim then strips surrounding
        // whitespace.
        return realName.Replace(CLONE_KEY, string.Empty).Trim();
    }


}

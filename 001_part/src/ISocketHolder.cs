using UnityEngine;

/// <summary>
/// A robot hand part that others attach to: Socket is the point they follow.
/// </summary>
public interface ISocketHolder
{
    Transform Socket { get; }
}

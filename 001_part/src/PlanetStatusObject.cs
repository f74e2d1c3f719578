/*
 * Serializable pair of a planet status prefab and its position.
 */
using System;
using UnityEngine;

[Serializable]
public class PlanetStatusObject
{
    public GameObject PlanetStatusPrefab;
    public Vector3 Position;
}

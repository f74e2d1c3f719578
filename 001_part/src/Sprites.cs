using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The sprite managers of the sprite sheets. Main's sprites prefab holds one object per sheet,
/// named after its SpriteMaterials member, carrying that sheet's SpriteManager.
/// </summary>
public static class Sprites
{
    private static readonly Dictionary<SpriteMaterials, SpriteManager> _managers = new Dictionary<SpriteMaterials, SpriteManager>();

    /// <summary>
    /// The SpriteManager of the sheet in the current scene, or null when the scene has none.
    /// </summary>
    public static SpriteManager Get(SpriteMaterials material)
    {
        SpriteManager manager;
        // A manager of an unloaded scene compares equal to null and is looked up again.
        if (!_managers.TryGetValue(material, out manager) || manager == null)
        {
            GameObject holder = GameObject.Find(material.ToString());
            manager = holder != null ? holder.GetComponent<SpriteManager>() : null;
            _managers[material] = manager;
        }
        return manager;
    }
}

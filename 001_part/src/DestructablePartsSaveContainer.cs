using System.Collections.Generic;

/// <summary>
/// Destroyed map parts of the current game, written beside the save slot by PersistXMLSerializer
/// (Data/DestructablePartsSaveContainer0.xml) and read back on each slot load.
/// </summary>
public class DestructablePartsSaveContainer
{
    /// <summary>
    /// The container in use; Persist replaces it with the loaded one and saves it on every save.
    /// </summary>
    public static DestructablePartsSaveContainer Instance = new DestructablePartsSaveContainer();

    /// <summary>
    /// Names of the destroyed parts.
    /// </summary>
    public List<string> Parts = new List<string>();

    public void Clear()
    {
        Parts.Clear();
    }
}

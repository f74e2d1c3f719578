/// <summary>
/// The planets. Values are saved as int and names are written to PlayerPrefs keys and the
/// settings XML; the order is the mission chain order (Main.LoadNextLevel).
/// </summary>
public enum PlanetType
{
    Planet1Green,
    Planet2Red,
    Planet3Brown,
    Planet4Black
}

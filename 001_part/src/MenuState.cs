/// <summary>
/// Build-menu state.
/// </summary>
public enum MenuState
{
    TurretSelect,
    TurretDrag
}

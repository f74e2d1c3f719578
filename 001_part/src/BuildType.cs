/// <summary>
/// Device family the build targets (Const.Build).
/// </summary>
public enum BuildType
{
    IPad
}

using UnityEngine;

/// <summary>
/// The mesh a ToolkitTextComponent draws its text with (the type of ToolkitTextComponent.Mesh):
/// the code sets and reads its colour; Commit applies it.
/// </summary>
public class ToolkitTextMesh
{
    public Color color = Color.white;
}

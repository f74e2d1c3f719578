using UnityEngine;

/// <summary>
/// The tools helper of UtilityContainer. The code uses none of its tools; it is only found and
/// wrapped, like the other helpers.
/// </summary>
public sealed class ToolsManager : MonoBehaviour
{
    public class ToolsManagerWrapper
    {
        private ToolsManager _toolsManagerInstance;

        public ToolsManagerWrapper(ToolsManager toolsManager)
        {
            _toolsManagerInstance = toolsManager;
        }
    }
}

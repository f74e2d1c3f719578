// Stand-in for UnityEngine.Behaviour: a component that can be enabled or disabled; only enabled
// behaviours on active objects get the engine's messages.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool EnabledFlag = true;

        /// <summary>Turning it off sends OnDisable, turning it on OnEnable (on a live active object).</summary>
        public bool enabled
        {
            get { return EnabledFlag; }
            set
            {
                if (EnabledFlag == value)
                {
                    return;
                }
                EnabledFlag = value;
                if ((object)Owner != null)
                {
                    Host.Refresh(Owner);
                }
            }
        }
    }
}

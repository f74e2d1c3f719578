// Stand-in for UnityEngine.SystemInfo: the machine this runs on (OS), and the device's model, id,
// processor count and memory that the host sets (Host.DeviceModel, DeviceId, ProcessorCount,
// SystemMemorySize).
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public sealed class SystemInfo
    {
        /// <summary>The model of the device (Host.DeviceModel).</summary>
        public static string deviceModel
        {
            get { return Host.DeviceModel; }
        }

        /// <summary>An id that stays the same for this device (Host.DeviceId).</summary>
        public static string deviceUniqueIdentifier
        {
            get { return Host.DeviceId; }
        }

        /// <summary>The operating system's name and version.</summary>
        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription; }
        }

        /// <summary>The device's processor count (Host.ProcessorCount).</summary>
        public static int processorCount
        {
            get { return Host.ProcessorCount; }
        }

        /// <summary>The device's memory in megabytes (Host.SystemMemorySize).</summary>
        public static int systemMemorySize
        {
            get { return Host.SystemMemorySize; }
        }
    }
}

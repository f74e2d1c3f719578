// Stand-in for UnityEngine.SystemInfo: the machine this runs on (OS, processor count, memory), and
// the device model and id that the host sets (Host.DeviceModel, Host.DeviceId).
using System;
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

        public static int processorCount
        {
            get { return Environment.ProcessorCount; }
        }

        /// <summary>The memory available to the program, in megabytes.</summary>
        public static int systemMemorySize
        {
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }
    }
}

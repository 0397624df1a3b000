/*
 * Declares the managed forms of data passed to and from native code: a stdcall log callback and
 * structs whose strings and point array are stored inline at fixed sizes. C# structs default to
 * sequential layout, so each native offset follows field order. Moving, adding or resizing a field
 * here shifts every later offset the native side reads.
 */
namespace MelriTix
{

    /// <summary>
    /// Log callback.
    /// </summary>
    /// <param name="handle">void* for handle to log funciton</param>
    /// <param name="level">log level of the message</param>
    /// <param name="message">message</param>
    [System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void LogMsgDelegate(System.IntPtr handle, STSWLogLevelType level, System.IntPtr message);

    public struct RIPEFlightParamsType
    {
        public float carry;
        public float side;
        public float maxHeight;
        public float flightDuration;
        public int validPointCount;
        /// <summary>
        /// Marshaled as 2010 inline elements rather than as a pointer, so the native struct holds
        /// the whole buffer and its size includes 2010 copies of the point struct.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2010, ArraySubType = System.Runtime.InteropServices.UnmanagedType.Struct)]
        public RIPEPointInSpaceType[] pts;
    }
    public struct RIPECommBoxDataParamsType
    {
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 33)]
        public string boxName;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
        public string boxIP;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 256)]
        public string adapterName;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
        public string adapterIP;

        public RIPEAdapterType adapterType;
        public RIPEBoxConnectionType boxConnectionType;
    }

    public struct RIPENetworkConfigType
    {
        public int nodeToConfig;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 33)]
        public string SSID;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 33)]
        public string password;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
        public string securityType;
    }

    public struct RIPENetworkScanListParamsType
    {
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 33)]
        public string SSID;
        public float signalLevel;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 16)]
        public string securityType;
        /// <summary>
        /// Declared as byte rather than bool so it takes one native byte. A bool field would
        /// marshal as a 4-byte BOOL and shift the layout.
        /// </summary>
        public byte isSupported;
    }

    public struct STSWBoxShotsDataType
    {
        public int totalShotsTaken;
        /// <summary>
        /// Holds at most 36 characters plus the terminator. Longer values are truncated when
        /// marshaled.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 37)]
        public string swUuid;
    }

}

using System;

namespace Interop.DataTypes.Management
{
    /// <summary>
    /// The states are single bits that can be combined, e.g. Operational | Updating = 17.
    /// </summary>
    [Flags]
    public enum OcaDeviceState : UInt16
    {
        Operational = 1,
        Disabled = 2,
        Error = 4,
        Initializing = 8,
        Updating = 16
    }
}

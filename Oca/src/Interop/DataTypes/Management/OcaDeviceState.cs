/*
 * Sixteen-bit flag set of device states, plus alias names for other spellings; several names share
 * one value, so a value alone cannot tell them apart.
 */
using System;

namespace Oca.Occ.DataTypes.Management
{
    /// <summary>
    /// With Flags, states combine by bitwise OR: Operational | Error gives 5, and HasFlag(Error) on
    /// that value is true.
    /// </summary>
    [Flags]
    public enum OcaDeviceState : UInt16
    {
        Operational = 1,
        Disabled = 2,
        Error = 4,
        Initializing = 8,
        Updating = 16,

        // The same flags under the spellings other parts of the suite use.
        OcaStateUndefined = 0,
        OcaStateOperational = Operational,
        OcaStateDisabled = Disabled,
        OcaStateFailed = Error,
        /// <summary>
        /// Rebooting takes bit 32, which none of the five base flags use.
        /// </summary>
        OcaStateRebooting = 32,
        OcaStateUpdating = Updating,
        DEVICE_ERROR = Error,
        DEVICE_UPDATING = Updating,
        OCA_DEVICE_STATE_NORMAL_OPERATION = Operational,
        OCA_DEVICE_STATE_VALID = Operational,
        OCA_DEVICE_STATE_READY_FOR_FIRMWARE_UPDATE = Operational,
        OCA_DEVICE_STATE_ERROR = Error,
        OCA_DEVICE_STATE_COLD_START = Initializing,
        IsOperational = Operational,
        IsReadyForImageUpdate = Operational,
        IsNotReadyForImageUpdate = Initializing,
        IsActiveImageUpdateInProgress = Updating,
        IsActiveImageUpdatePending = Updating
    }
}

/*
 * Exposes the time-source construction parameters as read-write properties. Each one hands off
 * directly to a native getter and setter on the structure that Native returns. Nothing is cached
 * on the managed side, so every read sees the current native value. Enum-valued properties cross
 * the boundary as a byte, and the two string-like ones are converted or passed as null. Every
 * accessor calls GC.KeepAlive(this) after its native call, so this object stays reachable, and
 * cannot be finalized, until that call has returned.
 */
using System;
using System.Security;
using System.Runtime.ExceptionServices;
using Oca.Occ;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.ConstructionParameters;
using Oca.Occ.ConstructionParameters.Workers;
using Oca.Occ.ConstructionParameters.Workers.Actuators;
using Oca.Occ.ConstructionParameters.Workers.Sensors;
using System.Diagnostics.CodeAnalysis;


namespace Oca.Occ.ConstructionParameters.Agents
{
    public partial class OcaTimeSourceConstructionParameters
    {
        public unsafe Oca.Occ.DataTypes.Clocking.OcaTimeSourceAvailability Availability
        {
            get { Oca.Occ.DataTypes.Clocking.OcaTimeSourceAvailability value = (Oca.Occ.DataTypes.Clocking.OcaTimeSourceAvailability)global::OcaNative.ManagedAdditionsNative.OcaTimeSourceConstructionParameters_get_Availability(Native); System.GC.KeepAlive(this); return value; }
            // The enum goes to native code as its byte value, and the getter casts the returned
            // number straight back, so both sides must use the same numbering; no range check is
            // made here.
            set { global::OcaNative.ManagedAdditionsNative.OcaTimeSourceConstructionParameters_set_Availability(Native, (byte)value); System.GC.KeepAlive(this); }
        }

        public unsafe Oca.Occ.DataTypes.Clocking.OcaTimeProtocol Protocol
        {
            get { Oca.Occ.DataTypes.Clocking.OcaTimeProtocol value = (Oca.Occ.DataTypes.Clocking.OcaTimeProtocol)global::OcaNative.ManagedAdditionsNative.OcaTimeSourceConstructionParameters_get_Protocol(Native); System.GC.KeepAlive(this); return value; }
            set { global::OcaNative.ManagedAdditionsNative.OcaTimeSourceConstructionParameters_set_Protocol(Native, (byte)value); System.GC.KeepAlive(this); }
        }

        public unsafe Oca.Occ.DataTypes.Network.MediaCoding.OcaSDPString Parameters
        {
            get { Oca.Occ.DataTypes.Network.MediaCoding.OcaSDPString value = (Oca.Occ.DataTypes.Network.MediaCoding.OcaSDPString)global::OcaNative.ManagedAdditionsNative.OcaTimeSourceConstructionParameters_get_Parameters(Native); System.GC.KeepAlive(this); return value; }
            // Comparing through (object) sidesteps any overloaded == on the type. A null value is
            // handed over as null instead of calling op_Implicit on it; otherwise op_Implicit()
            // supplies the form the native setter takes.
            set { global::OcaNative.ManagedAdditionsNative.OcaTimeSourceConstructionParameters_set_Parameters(Native, null == (object)value ? null : value.op_Implicit()); System.GC.KeepAlive(this); }
        }

        public unsafe Oca.Occ.DataTypes.Clocking.OcaTimeReferenceType ReferenceType
        {
            get { Oca.Occ.DataTypes.Clocking.OcaTimeReferenceType value = (Oca.Occ.DataTypes.Clocking.OcaTimeReferenceType)global::OcaNative.ManagedAdditionsNative.OcaTimeSourceConstructionParameters_get_ReferenceType(Native); System.GC.KeepAlive(this); return value; }
            set { global::OcaNative.ManagedAdditionsNative.OcaTimeSourceConstructionParameters_set_ReferenceType(Native, (byte)value); System.GC.KeepAlive(this); }
        }

        public unsafe Oca.Occ.DataTypes.OcaString ReferenceID
        {
            get { Oca.Occ.DataTypes.OcaString value = (Oca.Occ.DataTypes.OcaString)global::OcaNative.ManagedAdditionsNative.OcaTimeSourceConstructionParameters_get_ReferenceID(Native); System.GC.KeepAlive(this); return value; }
            // Same null handling as Parameters: null reaches the native setter unchanged rather
            // than being converted.
            set { global::OcaNative.ManagedAdditionsNative.OcaTimeSourceConstructionParameters_set_ReferenceID(Native, null == (object)value ? null : value.op_Implicit()); System.GC.KeepAlive(this); }
        }

        public unsafe Oca.Occ.DataTypes.Clocking.OcaTimeSourceSyncStatus SyncStatus
        {
            get { Oca.Occ.DataTypes.Clocking.OcaTimeSourceSyncStatus value = (Oca.Occ.DataTypes.Clocking.OcaTimeSourceSyncStatus)global::OcaNative.ManagedAdditionsNative.OcaTimeSourceConstructionParameters_get_SyncStatus(Native); System.GC.KeepAlive(this); return value; }
            set { global::OcaNative.ManagedAdditionsNative.OcaTimeSourceConstructionParameters_set_SyncStatus(Native, (byte)value); System.GC.KeepAlive(this); }
        }
    }
}

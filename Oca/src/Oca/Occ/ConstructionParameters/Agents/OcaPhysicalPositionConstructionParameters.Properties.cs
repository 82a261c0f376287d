/*
 * Exposes the current, minimum and maximum position and rotation and the flags of physical
 * position construction parameters as properties that read and write the native structure
 * directly. Each getter turns the native result into the managed type with an explicit cast, and
 * each setter passes the value's native form. Every access calls GC.KeepAlive(this) after the
 * native call, so the wrapper and its Native pointer stay reachable while that call runs.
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
    public partial class OcaPhysicalPositionConstructionParameters
    {
        public unsafe Oca.Occ.DataTypes.Agent.OcaPositionAndRotation PositionAndRotation
        {
            // The value is read from the native structure on every get and is not cached in this
            // wrapper.
            get { Oca.Occ.DataTypes.Agent.OcaPositionAndRotation value = (Oca.Occ.DataTypes.Agent.OcaPositionAndRotation)global::OcaNative.ManagedAdditionsNative.OcaPhysicalPositionConstructionParameters_get_PositionAndRotation(Native); System.GC.KeepAlive(this); return value; }
            // A null value goes to the native side as a null pointer and is not rejected here.
            set { global::OcaNative.ManagedAdditionsNative.OcaPhysicalPositionConstructionParameters_set_PositionAndRotation(Native, null == (object)value ? null : value.op_Implicit()); System.GC.KeepAlive(this); }
        }

        /// <summary>
        /// Follows the same get and set pattern as PositionAndRotation, including passing null
        /// through.
        /// </summary>
        public unsafe Oca.Occ.DataTypes.Agent.OcaPositionAndRotation MinPositionAndRotation
        {
            get { Oca.Occ.DataTypes.Agent.OcaPositionAndRotation value = (Oca.Occ.DataTypes.Agent.OcaPositionAndRotation)global::OcaNative.ManagedAdditionsNative.OcaPhysicalPositionConstructionParameters_get_MinPositionAndRotation(Native); System.GC.KeepAlive(this); return value; }
            set { global::OcaNative.ManagedAdditionsNative.OcaPhysicalPositionConstructionParameters_set_MinPositionAndRotation(Native, null == (object)value ? null : value.op_Implicit()); System.GC.KeepAlive(this); }
        }

        /// <summary>
        /// Follows the same pattern for the upper bound; a null value is also passed through as a
        /// null pointer.
        /// </summary>
        public unsafe Oca.Occ.DataTypes.Agent.OcaPositionAndRotation MaxPositionAndRotation
        {
            get { Oca.Occ.DataTypes.Agent.OcaPositionAndRotation value = (Oca.Occ.DataTypes.Agent.OcaPositionAndRotation)global::OcaNative.ManagedAdditionsNative.OcaPhysicalPositionConstructionParameters_get_MaxPositionAndRotation(Native); System.GC.KeepAlive(this); return value; }
            set { global::OcaNative.ManagedAdditionsNative.OcaPhysicalPositionConstructionParameters_set_MaxPositionAndRotation(Native, null == (object)value ? null : value.op_Implicit()); System.GC.KeepAlive(this); }
        }

        public unsafe Oca.Occ.DataTypes.Agent.OcaPositionAndRotationFlags PositionAndRotationFlags
        {
            get { Oca.Occ.DataTypes.Agent.OcaPositionAndRotationFlags value = (Oca.Occ.DataTypes.Agent.OcaPositionAndRotationFlags)global::OcaNative.ManagedAdditionsNative.OcaPhysicalPositionConstructionParameters_get_PositionAndRotationFlags(Native); System.GC.KeepAlive(this); return value; }
            // Unlike the other setters, the flags go over as a plain 16-bit value instead of a
            // native pointer, so there is no null case.
            set { global::OcaNative.ManagedAdditionsNative.OcaPhysicalPositionConstructionParameters_set_PositionAndRotationFlags(Native, (ushort)value); System.GC.KeepAlive(this); }
        }
    }
}

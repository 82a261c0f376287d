/*
 * Read-only properties that fetch an impedance's magnitude and phase from the native object behind
 * m_native, each converted to OcaFloat32.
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

namespace Oca.Occ.DataTypes.Worker
{
    public sealed partial class OcaImpedance
    {
        public unsafe OcaFloat32 Magnitude
        {
            get
            {
                OcaFloat32 value = (OcaFloat32)global::OcaNative.ManagedAdditionsNative.OcaImpedance_get_Magnitude(this.m_native);
                // Keeps this wrapper reachable until the native read has returned, so it is not
                // collected while m_native is still in use.
                System.GC.KeepAlive(this);
                return value;
            }
        }

        public unsafe OcaFloat32 Phase
        {
            get
            {
                OcaFloat32 value = (OcaFloat32)global::OcaNative.ManagedAdditionsNative.OcaImpedance_get_Phase(this.m_native);
                // Same reason as in Magnitude.
                System.GC.KeepAlive(this);
                return value;
            }
        }
    }
}

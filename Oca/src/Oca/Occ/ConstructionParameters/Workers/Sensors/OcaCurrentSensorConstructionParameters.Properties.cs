/*
 * Gives read-only access to the current sensor's reading limits. Each getter reads the value from
 * native code through m_native, converts it to OcaCurrent, and then calls GC.KeepAlive(this) so
 * the object stays reachable until the call returns.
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

namespace Oca.Occ.ConstructionParameters.Workers.Sensors
{
    public partial class OcaCurrentSensorConstructionParameters
    {
        public unsafe OcaCurrent MaxReading
        {
            get
            {
                // Reads m_native directly rather than going through Native. These properties have
                // no setter, so the limits can only be read here.
                OcaCurrent value = (OcaCurrent)global::OcaNative.ManagedAdditionsNative.OcaCurrentSensorConstructionParameters_get_MaxReading(this.m_native);
                System.GC.KeepAlive(this);
                return value;
            }
        }

        public unsafe OcaCurrent MinReading
        {
            get
            {
                OcaCurrent value = (OcaCurrent)global::OcaNative.ManagedAdditionsNative.OcaCurrentSensorConstructionParameters_get_MinReading(this.m_native);
                System.GC.KeepAlive(this);
                return value;
            }
        }
    }
}

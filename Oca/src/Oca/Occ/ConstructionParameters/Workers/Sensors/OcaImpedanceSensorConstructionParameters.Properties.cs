/*
 * Exposes the impedance sensor's reading limits as read-write OcaImpedance properties, each
 * calling a native getter or setter on Native. The getters convert the native result with an
 * explicit cast, and the setters pass op_Implicit() of the value, or null. GC.KeepAlive(this)
 * after each call keeps the object reachable until native code is done with it.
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
    public partial class OcaImpedanceSensorConstructionParameters
    {
        public unsafe Oca.Occ.DataTypes.Worker.OcaImpedance MinReading
        {
            get { Oca.Occ.DataTypes.Worker.OcaImpedance value = (Oca.Occ.DataTypes.Worker.OcaImpedance)global::OcaNative.ManagedAdditionsNative.OcaImpedanceSensorConstructionParameters_get_MinReading(Native); System.GC.KeepAlive(this); return value; }
            // Testing through (object) avoids any overloaded ==, and null is passed on as null
            // instead of calling op_Implicit on it.
            set { global::OcaNative.ManagedAdditionsNative.OcaImpedanceSensorConstructionParameters_set_MinReading(Native, null == (object)value ? null : value.op_Implicit()); System.GC.KeepAlive(this); }
        }

        public unsafe Oca.Occ.DataTypes.Worker.OcaImpedance MaxReading
        {
            get { Oca.Occ.DataTypes.Worker.OcaImpedance value = (Oca.Occ.DataTypes.Worker.OcaImpedance)global::OcaNative.ManagedAdditionsNative.OcaImpedanceSensorConstructionParameters_get_MaxReading(Native); System.GC.KeepAlive(this); return value; }
            set { global::OcaNative.ManagedAdditionsNative.OcaImpedanceSensorConstructionParameters_set_MaxReading(Native, null == (object)value ? null : value.op_Implicit()); System.GC.KeepAlive(this); }
        }
    }
}

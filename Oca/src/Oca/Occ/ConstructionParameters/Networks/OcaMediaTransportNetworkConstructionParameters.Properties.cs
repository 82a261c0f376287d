/*
 * Exposes the alignment level and alignment gain limits of a media transport network's
 * construction parameters as six read-write properties. Each one goes straight to a native getter
 * or setter on Native. Levels use OcaDBfs and gains use OcaDB, but both cross the boundary as a
 * single-precision float. Each setter writes only its own field, so nothing here keeps Min,
 * Default and Max in order. GC.KeepAlive(this) after each native call keeps the object reachable
 * until the call has returned.
 */
using System;
using System.Runtime.Serialization;
using WorkerDataTypes = Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.ConstructionParameters.Networks
{
    public partial class OcaMediaTransportNetworkConstructionParameters
    {
        public unsafe WorkerDataTypes.OcaDBfs DefaultAlignmentLevel
        {
            get { WorkerDataTypes.OcaDBfs value = (WorkerDataTypes.OcaDBfs)global::OcaNative.ManagedAdditionsNative.OcaMediaTransportNetworkConstructionParameters_get_DefaultAlignmentLevel(Native); System.GC.KeepAlive(this); return value; }
            // (float)value uses the type's explicit conversion, and the getter converts the
            // returned float back, so a value round-trips at float precision; for example, -20 is
            // stored as -20.0f.
            set { global::OcaNative.ManagedAdditionsNative.OcaMediaTransportNetworkConstructionParameters_set_DefaultAlignmentLevel(Native, (float)value); System.GC.KeepAlive(this); }
        }

        public unsafe WorkerDataTypes.OcaDBfs MinAlignmentLevel
        {
            get { WorkerDataTypes.OcaDBfs value = (WorkerDataTypes.OcaDBfs)global::OcaNative.ManagedAdditionsNative.OcaMediaTransportNetworkConstructionParameters_get_MinAlignmentLevel(Native); System.GC.KeepAlive(this); return value; }
            set { global::OcaNative.ManagedAdditionsNative.OcaMediaTransportNetworkConstructionParameters_set_MinAlignmentLevel(Native, (float)value); System.GC.KeepAlive(this); }
        }

        public unsafe WorkerDataTypes.OcaDBfs MaxAlignmentLevel
        {
            get { WorkerDataTypes.OcaDBfs value = (WorkerDataTypes.OcaDBfs)global::OcaNative.ManagedAdditionsNative.OcaMediaTransportNetworkConstructionParameters_get_MaxAlignmentLevel(Native); System.GC.KeepAlive(this); return value; }
            set { global::OcaNative.ManagedAdditionsNative.OcaMediaTransportNetworkConstructionParameters_set_MaxAlignmentLevel(Native, (float)value); System.GC.KeepAlive(this); }
        }

        /// <summary>
        /// Gains are OcaDB rather than OcaDBfs: they take the same float path as the levels above,
        /// but the getter yields a different managed type.
        /// </summary>
        public unsafe WorkerDataTypes.OcaDB DefaultAlignmentGain
        {
            get { WorkerDataTypes.OcaDB value = (WorkerDataTypes.OcaDB)global::OcaNative.ManagedAdditionsNative.OcaMediaTransportNetworkConstructionParameters_get_DefaultAlignmentGain(Native); System.GC.KeepAlive(this); return value; }
            set { global::OcaNative.ManagedAdditionsNative.OcaMediaTransportNetworkConstructionParameters_set_DefaultAlignmentGain(Native, (float)value); System.GC.KeepAlive(this); }
        }

        public unsafe WorkerDataTypes.OcaDB MinAlignmentGain
        {
            get { WorkerDataTypes.OcaDB value = (WorkerDataTypes.OcaDB)global::OcaNative.ManagedAdditionsNative.OcaMediaTransportNetworkConstructionParameters_get_MinAlignmentGain(Native); System.GC.KeepAlive(this); return value; }
            set { global::OcaNative.ManagedAdditionsNative.OcaMediaTransportNetworkConstructionParameters_set_MinAlignmentGain(Native, (float)value); System.GC.KeepAlive(this); }
        }

        public unsafe WorkerDataTypes.OcaDB MaxAlignmentGain
        {
            get { WorkerDataTypes.OcaDB value = (WorkerDataTypes.OcaDB)global::OcaNative.ManagedAdditionsNative.OcaMediaTransportNetworkConstructionParameters_get_MaxAlignmentGain(Native); System.GC.KeepAlive(this); return value; }
            set { global::OcaNative.ManagedAdditionsNative.OcaMediaTransportNetworkConstructionParameters_set_MaxAlignmentGain(Native, (float)value); System.GC.KeepAlive(this); }
        }
    }
}

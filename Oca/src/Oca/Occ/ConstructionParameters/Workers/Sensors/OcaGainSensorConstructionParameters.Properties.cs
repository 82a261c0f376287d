/*
 * Exposes the gain sensor's reading limits as read-write OcaDB properties that send each access to
 * native code, converting to and from float. GC.KeepAlive(this) follows every native call so this
 * object stays reachable until it returns.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;


namespace Oca.Occ.ConstructionParameters.Workers.Sensors
{
    public partial class OcaGainSensorConstructionParameters
    {
        public unsafe Oca.Occ.DataTypes.Worker.OcaDB MinReading
        {
            get { Oca.Occ.DataTypes.Worker.OcaDB value = (Oca.Occ.DataTypes.Worker.OcaDB)global::OcaNative.ManagedAdditionsNative.OcaGainSensorConstructionParameters_get_MinReading(Native); System.GC.KeepAlive(this); return value; }
            // Min and Max are set independently; nothing here checks that MinReading stays below
            // MaxReading.
            set { global::OcaNative.ManagedAdditionsNative.OcaGainSensorConstructionParameters_set_MinReading(Native, (float)value); System.GC.KeepAlive(this); }
        }

        public unsafe Oca.Occ.DataTypes.Worker.OcaDB MaxReading
        {
            get { Oca.Occ.DataTypes.Worker.OcaDB value = (Oca.Occ.DataTypes.Worker.OcaDB)global::OcaNative.ManagedAdditionsNative.OcaGainSensorConstructionParameters_get_MaxReading(Native); System.GC.KeepAlive(this); return value; }
            set { global::OcaNative.ManagedAdditionsNative.OcaGainSensorConstructionParameters_set_MaxReading(Native, (float)value); System.GC.KeepAlive(this); }
        }
    }
}

/*
 * Exposes the application network's state as a read-write property that goes to native code on
 * every access. The enum travels as a byte, and GC.KeepAlive(this) keeps this object reachable
 * until each native call has returned.
 */
using System;
using System.Security;
using Oca.Occ;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.ConstructionParameters;
using Oca.Occ.ConstructionParameters.Workers;
using Oca.Occ.ConstructionParameters.Workers.Actuators;
using Oca.Occ.ConstructionParameters.Workers.Sensors;
using System.Diagnostics.CodeAnalysis;


namespace Oca.Occ.ConstructionParameters.Networks
{
    public partial class OcaApplicationNetworkConstructionParameters
    {
        public unsafe Oca.Occ.DataTypes.Network.OcaApplicationNetworkState State
        {
            get { Oca.Occ.DataTypes.Network.OcaApplicationNetworkState value = (Oca.Occ.DataTypes.Network.OcaApplicationNetworkState)global::OcaNative.ManagedAdditionsNative.OcaApplicationNetworkConstructionParameters_get_State(Native); System.GC.KeepAlive(this); return value; }
            // No managed copy is kept, so a value set here is what the next get reads back from
            // native code.
            set { global::OcaNative.ManagedAdditionsNative.OcaApplicationNetworkConstructionParameters_set_State(Native, (byte)value); System.GC.KeepAlive(this); }
        }
    }
}

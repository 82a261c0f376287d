namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    public partial class OcaInt64ActuatorEventHandler
    {
        public unsafe OcaInt64ActuatorEventHandler(Oca.Occ.DataTypes.Framework.OcaONo objectNumber, Oca.Occ.DataTypes.OcaBoolean lockable, Oca.Occ.DataTypes.OcaString role)
            : base(objectNumber, lockable, role)
        {
            // The handler's own native object, made with the same object number, lockability and role.
            this.m_native = (global::OcaNative.OcaInt64ActuatorProxy.EventHandler*)global::OcaNative.ManagedAdditionsNative.EventHandler_Construct((uint)objectNumber, (bool)lockable, role.op_Implicit());
            System.GC.KeepAlive(role);
        }
    }
}

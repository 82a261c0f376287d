namespace Oca.Occ.DataTypes.EventSubscription
{
    public sealed unsafe partial class OcaMethod
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaMethod(global::OcaNative.OcaMethod* value)
        {
            this.m_native = value;
        }
    }
}

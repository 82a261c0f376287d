namespace Oca.Occ.DataTypes.EventSubscription
{
    public sealed unsafe partial class OcaEvent
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaEvent(global::OcaNative.OcaEvent* value)
        {
            this.m_native = value;
        }
    }
}

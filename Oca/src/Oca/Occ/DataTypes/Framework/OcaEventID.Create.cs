namespace Oca.Occ.DataTypes.Framework
{
    public sealed partial class OcaEventID
    {
        /// <summary>
        /// Event DefLevel.EventIndex, in the same 8-byte native block the serialization constructor
        /// builds.
        /// </summary>
        public unsafe OcaEventID(OcaUint16 defLevel, OcaUint16 eventIndex)
        {
            m_native = null;
            global::OcaNative.OcaEventID* newOcaEventId = (global::OcaNative.OcaEventID*)global::OcaNative.NativeMethods.OCALIB_new(8u);
            if (null != newOcaEventId)
            {
                m_native = global::OcaNative.NativeMethods.OCALIB_OcaEventID_create_method1(newOcaEventId, (ushort)defLevel, (ushort)eventIndex);
            }
        }
    }
}

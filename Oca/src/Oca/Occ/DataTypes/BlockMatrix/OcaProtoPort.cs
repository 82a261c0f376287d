/*
 * Wraps a native prototype port pointer. The by-value conversion copies the struct into
 * AllocHGlobal memory before wrapping it. The explicit cast maps null to null, and op_Implicit
 * returns the pointer as held.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.BlockMatrix
{
    /// <summary>
    /// A port of a block prototype.
    /// </summary>
    [Serializable]
    public sealed partial class OcaProtoPort
    {
        private unsafe global::OcaNative.OcaProtoPort* m_native;

        private unsafe OcaProtoPort(global::OcaNative.OcaProtoPort* value)
        {
            m_native = value;
        }

        public unsafe global::OcaNative.OcaProtoPort* op_Implicit()
        {
            return m_native;
        }

        public static unsafe explicit operator OcaProtoPort(global::OcaNative.OcaProtoPort* value)
        {
            OcaProtoPort rvalue = null;
            if (null != value)
            {
                rvalue = new OcaProtoPort(value);
            }

            return rvalue;
        }
    }
}

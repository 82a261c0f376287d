/*
 * Wraps a pointer to a native prototype-member identification. The explicit cast turns a non-null
 * pointer into a wrapper and null into null. The by-value conversion copies the native struct into
 * AllocHGlobal memory and wraps that copy through the same cast. op_Implicit returns the held
 * pointer unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.BlockMatrix
{
    /// <summary>
    /// Identification of a member of a block prototype.
    /// </summary>
    [Serializable]
    public sealed partial class OcaProtoObjectIdentification
    {
        private unsafe global::OcaNative.OcaProtoObjectIdentification* m_native;

        private unsafe OcaProtoObjectIdentification(global::OcaNative.OcaProtoObjectIdentification* value)
        {
            m_native = value;
        }

        public unsafe global::OcaNative.OcaProtoObjectIdentification* op_Implicit()
        {
            return m_native;
        }

        public static unsafe explicit operator OcaProtoObjectIdentification(global::OcaNative.OcaProtoObjectIdentification* value)
        {
            OcaProtoObjectIdentification rvalue = null;
            if (null != value)
            {
                rvalue = new OcaProtoObjectIdentification(value);
            }

            return rvalue;
        }
    }
}

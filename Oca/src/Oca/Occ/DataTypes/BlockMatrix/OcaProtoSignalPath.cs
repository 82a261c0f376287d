/*
 * Holds a pointer to a native prototype signal path without copying it. The explicit cast yields
 * null for a null pointer and a new wrapper otherwise, so repeated casts of one pointer share one
 * native value. op_Implicit returns that pointer.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.BlockMatrix
{
    /// <summary>
    /// A signal path between two ports of a block prototype.
    /// </summary>
    [Serializable]
    public sealed partial class OcaProtoSignalPath
    {
        private unsafe global::OcaNative.OcaProtoSignalPath* m_native;

        private unsafe OcaProtoSignalPath(global::OcaNative.OcaProtoSignalPath* value)
        {
            m_native = value;
        }

        public unsafe global::OcaNative.OcaProtoSignalPath* op_Implicit()
        {
            return m_native;
        }

        public static unsafe explicit operator OcaProtoSignalPath(global::OcaNative.OcaProtoSignalPath* value)
        {
            OcaProtoSignalPath rvalue = null;
            if (null != value)
            {
                rvalue = new OcaProtoSignalPath(value);
            }

            return rvalue;
        }
    }
}

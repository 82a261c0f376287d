/*
 * Wraps a native port pointer without copying it. The explicit cast turns null into null and any
 * other pointer into a new wrapper, so two casts of one pointer give two wrappers over the same
 * native port. op_Implicit hands that pointer back unchanged for native calls.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.BlockMatrix
{
    /// <summary>
    /// An input or output port of a worker: owner, ID and name.
    /// </summary>
    [Serializable]
    public sealed partial class OcaPort
    {
        private unsafe global::OcaNative.OcaPort* m_native;

        private unsafe OcaPort(global::OcaNative.OcaPort* value)
        {
            m_native = value;
        }

        public unsafe global::OcaNative.OcaPort* op_Implicit()
        {
            return m_native;
        }

        public static unsafe explicit operator OcaPort(global::OcaNative.OcaPort* value)
        {
            OcaPort rvalue = null;
            if (null != value)
            {
                rvalue = new OcaPort(value);
            }

            return rvalue;
        }
    }
}

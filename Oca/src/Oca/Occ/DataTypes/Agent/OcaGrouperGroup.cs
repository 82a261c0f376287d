/*
 * Wraps a native grouper group pointer. The explicit conversion gives null for a null pointer and
 * a new wrapper otherwise, and op_Implicit returns the stored pointer as is.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Agent
{
    /// <summary>
    /// One group of a grouper.
    /// </summary>
    [Serializable]
    public sealed partial class OcaGrouperGroup
    {
        private unsafe global::OcaNative.OcaGrouperGroup* m_native;

        private unsafe OcaGrouperGroup(global::OcaNative.OcaGrouperGroup* value)
        {
            m_native = value;
        }

        public unsafe global::OcaNative.OcaGrouperGroup* op_Implicit()
        {
            return m_native;
        }

        /// <summary>
        /// Each conversion builds a separate wrapper, even for the same pointer.
        /// </summary>
        public static unsafe explicit operator OcaGrouperGroup(global::OcaNative.OcaGrouperGroup* value)
        {
            OcaGrouperGroup rvalue = null;
            if (null != value)
            {
                rvalue = new OcaGrouperGroup(value);
            }

            return rvalue;
        }
    }
}

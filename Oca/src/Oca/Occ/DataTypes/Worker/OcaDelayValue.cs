/*
 * Wraps a pointer to a native delay value. The explicit conversion from a pointer gives null for a
 * null pointer and otherwise a wrapper holding that pointer, and op_Implicit hands the same
 * pointer back.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Worker
{
    /// <summary>
    /// A delay with its unit.
    /// </summary>
    [Serializable]
    public sealed partial class OcaDelayValue
    {
        private unsafe global::OcaNative.OcaDelayValue* m_native;

        private unsafe OcaDelayValue(global::OcaNative.OcaDelayValue* value)
        {
            m_native = value;
        }

        public unsafe global::OcaNative.OcaDelayValue* op_Implicit()
        {
            return m_native;
        }

        public static unsafe explicit operator OcaDelayValue(global::OcaNative.OcaDelayValue* value)
        {
            OcaDelayValue rvalue = null;
            // A null pointer yields a null reference, not a wrapper around nothing.
            if (null != value)
            {
                rvalue = new OcaDelayValue(value);
            }

            return rvalue;
        }
    }
}

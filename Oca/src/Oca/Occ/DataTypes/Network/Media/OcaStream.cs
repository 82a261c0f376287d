/*
 * Wraps a pointer to a native stream and returns it through op_Implicit, without copying or
 * releasing the native data.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Network.Media
{
    /// <summary>
    /// One media stream between two stream connectors.
    /// </summary>
    [Serializable]
    public sealed partial class OcaStream
    {
        /// <summary>
        /// Set only by the private constructor and not changed anywhere else in this class.
        /// </summary>
        private unsafe global::OcaNative.OcaStream* m_native;

        private unsafe OcaStream(global::OcaNative.OcaStream* value)
        {
            m_native = value;
        }

        public unsafe global::OcaNative.OcaStream* op_Implicit()
        {
            return m_native;
        }

        public static unsafe explicit operator OcaStream(global::OcaNative.OcaStream* value)
        {
            OcaStream rvalue = null;
            // A null pointer maps to a null reference, not to an empty wrapper.
            if (null != value)
            {
                rvalue = new OcaStream(value);
            }

            return rvalue;
        }
    }
}

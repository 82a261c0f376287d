/*
 * Wraps a native grouper citizen pointer in a managed object and hands that same pointer back on
 * request.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Agent
{
    /// <summary>
    /// One citizen (member object) of a grouper.
    /// </summary>
    [Serializable]
    public sealed partial class OcaGrouperCitizen
    {
        private unsafe global::OcaNative.OcaGrouperCitizen* m_native;

        private unsafe OcaGrouperCitizen(global::OcaNative.OcaGrouperCitizen* value)
        {
            m_native = value;
        }

        /// <summary>
        /// Returns the stored pointer unchanged; the wrapper does not copy the native citizen.
        /// </summary>
        public unsafe global::OcaNative.OcaGrouperCitizen* op_Implicit()
        {
            return m_native;
        }

        /// <summary>
        /// A null pointer gives null rather than a wrapper around null, so callers can test the
        /// result directly.
        /// </summary>
        public static unsafe explicit operator OcaGrouperCitizen(global::OcaNative.OcaGrouperCitizen* value)
        {
            OcaGrouperCitizen rvalue = null;
            if (null != value)
            {
                rvalue = new OcaGrouperCitizen(value);
            }

            return rvalue;
        }
    }
}

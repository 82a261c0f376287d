/*
 * Wraps a native volume identifier pointer as it is, with no copy, and hands it back raw through
 * op_Implicit.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Library
{
    /// <summary>
    /// Identifies one volume of one library: library ONo and volume ID.
    /// </summary>
    [Serializable]
    public sealed partial class OcaLibVolIdentifier
    {
        private unsafe global::OcaNative.OcaLibVolIdentifier* m_native;

        private unsafe OcaLibVolIdentifier(global::OcaNative.OcaLibVolIdentifier* value)
        {
            m_native = value;
        }

        public unsafe global::OcaNative.OcaLibVolIdentifier* op_Implicit()
        {
            return m_native;
        }

        /// <summary>
        /// A null pointer yields a null wrapper rather than one around null, so callers must test
        /// the result for null.
        /// </summary>
        public static unsafe explicit operator OcaLibVolIdentifier(global::OcaNative.OcaLibVolIdentifier* value)
        {
            OcaLibVolIdentifier rvalue = null;
            if (null != value)
            {
                rvalue = new OcaLibVolIdentifier(value);
            }

            return rvalue;
        }
    }
}

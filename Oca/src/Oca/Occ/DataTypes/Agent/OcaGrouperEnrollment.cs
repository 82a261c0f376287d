/*
 * Wraps a native grouper enrollment pointer. Unlike the citizen and group wrappers, this class is
 * not sealed and has a protected parameterless constructor, so a derived enrollment can keep its
 * own native pointer instead.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Agent
{
    /// <summary>
    /// Enrollment of a citizen in a group.
    /// </summary>
    [Serializable]
    public partial class OcaGrouperEnrollment
    {
        private unsafe global::OcaNative.OcaGrouperEnrollment* m_native;

        /// <summary>
        /// Leaves m_native null, so a derived object built this way gets null from this class's
        /// op_Implicit.
        /// </summary>
        protected OcaGrouperEnrollment()
        {
        }

        private unsafe OcaGrouperEnrollment(global::OcaNative.OcaGrouperEnrollment* value)
        {
            m_native = value;
        }

        public unsafe global::OcaNative.OcaGrouperEnrollment* op_Implicit()
        {
            return m_native;
        }

        /// <summary>
        /// A null pointer maps to null; any other pointer gets a new wrapper.
        /// </summary>
        public static unsafe explicit operator OcaGrouperEnrollment(global::OcaNative.OcaGrouperEnrollment* value)
        {
            OcaGrouperEnrollment rvalue = null;
            if (null != value)
            {
                rvalue = new OcaGrouperEnrollment(value);
            }

            return rvalue;
        }
    }
}

using System;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Agent
{
    /// <summary>
    /// Enrollment of a citizen in a group, as the native grouper lists it (its own native form).
    /// </summary>
    [Serializable]
    public sealed partial class SoltenorGrouperEnrollment : OcaGrouperEnrollment
    {
        private unsafe global::OcaNative.SoltenorGrouperEnrollment* m_native;

        private unsafe SoltenorGrouperEnrollment(global::OcaNative.SoltenorGrouperEnrollment* value)
        {
            m_native = value;
        }

        public unsafe global::OcaNative.SoltenorGrouperEnrollment* op_Implicit()
        {
            return m_native;
        }

        public static unsafe explicit operator SoltenorGrouperEnrollment(global::OcaNative.SoltenorGrouperEnrollment* value)
        {
            SoltenorGrouperEnrollment rvalue = null;
            if (null != value)
            {
                rvalue = new SoltenorGrouperEnrollment(value);
            }

            return rvalue;
        }
    }
}

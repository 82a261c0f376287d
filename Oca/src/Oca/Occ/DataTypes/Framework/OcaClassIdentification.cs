/*
 * Class ID and version of an OCA object, held either as managed values from the public constructor
 * or as a pointer to a native identification. ClassID prefers the managed value and falls back to
 * native. ClassVersion takes the native value whenever a pointer exists. op_Implicit returns only
 * the pointer, which is null for an instance built from managed values.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Framework
{
    /// <summary>
    /// Class ID and class version of an object.
    /// </summary>
    [Serializable]
    public sealed partial class OcaClassIdentification
    {
        private unsafe global::OcaNative.OcaClassIdentification* m_native;

        private OcaClassID m_classID;

        private OcaClassVersionNumber m_classVersion;

        public unsafe OcaClassIdentification(OcaClassID classID, OcaClassVersionNumber classVersion)
        {
            m_native = null;
            m_classID = classID;
            m_classVersion = classVersion;
        }

        /// <summary>
        /// The class ID, as given to the constructor or read from the native identification.
        /// </summary>
        public unsafe OcaClassID ClassID
        {
            get
            {
                OcaClassID value = m_classID;
                // A pointer-built instance has no managed ID, so each call reads native again and
                // builds a new OcaClassID.
                if (null == (object)value && null != m_native)
                {
                    value = (OcaClassID)global::OcaNative.ManagedAdditionsNative.OcaClassIdentification_get_ClassID(m_native);
                }

                GC.KeepAlive(this);
                return value;
            }
        }

        public unsafe OcaClassVersionNumber ClassVersion
        {
            get
            {
                OcaClassVersionNumber value = m_classVersion;
                // Unlike ClassID, the native version wins over the stored one; a pointer-built
                // instance leaves m_classVersion at its default of zero.
                if (null != m_native)
                {
                    value = (OcaClassVersionNumber)global::OcaNative.ManagedAdditionsNative.OcaClassIdentification_get_ClassVersion(m_native);
                }

                GC.KeepAlive(this);
                return value;
            }
        }

        private unsafe OcaClassIdentification(global::OcaNative.OcaClassIdentification* value)
        {
            m_native = value;
        }

        public unsafe global::OcaNative.OcaClassIdentification* op_Implicit()
        {
            return m_native;
        }

        public static unsafe explicit operator OcaClassIdentification(global::OcaNative.OcaClassIdentification* value)
        {
            OcaClassIdentification rvalue = null;
            if (null != value)
            {
                rvalue = new OcaClassIdentification(value);
            }

            return rvalue;
        }
    }
}

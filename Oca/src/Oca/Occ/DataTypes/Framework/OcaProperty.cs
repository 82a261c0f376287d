using System;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Framework
{
    /// <summary>
    /// A property of an object: its object number and property ID.
    /// </summary>
    [Serializable]
    public sealed partial class OcaProperty
    {
        private unsafe global::OcaNative.OcaProperty* m_native;

        private OcaPropertyID m_propertyID;

        private string m_name;

        /// <summary>
        /// A property of a class, named for display, as the class descriptors of this library make it.
        /// </summary>
        public unsafe OcaProperty(OcaPropertyID propertyID, string name)
        {
            m_native = null;
            m_propertyID = propertyID;
            m_name = name;
        }

        public OcaPropertyID PropertyID
        {
            get
            {
                return m_propertyID;
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
        }

        private unsafe OcaProperty(global::OcaNative.OcaProperty* value)
        {
            m_native = value;
        }

        public unsafe global::OcaNative.OcaProperty* op_Implicit()
        {
            return m_native;
        }

        public static unsafe explicit operator OcaProperty(global::OcaNative.OcaProperty* value)
        {
            OcaProperty rvalue = null;
            if (null != value)
            {
                rvalue = new OcaProperty(value);
            }

            return rvalue;
        }
    }
}

using System;

namespace Oca.Occ.DataTypes.Framework
{
    /// <summary>
    /// Describes one property of a class: which property it is, the range of its values and whether
    /// it can be set. Either wraps a static native descriptor or is made here from its parts.
    /// </summary>
    public sealed class OcaPropertyDescriptor
    {
        private unsafe global::OcaNative.OcaPropertyDescriptor* m_native;

        private OcaProperty m_property;

        private object m_range;

        private bool m_readOnly;

        private unsafe OcaPropertyDescriptor(global::OcaNative.OcaPropertyDescriptor* value)
        {
            m_native = value;
        }

        public unsafe OcaPropertyDescriptor(OcaProperty property, object range, bool readOnly)
        {
            m_native = null;
            m_property = property;
            m_range = range;
            m_readOnly = readOnly;
        }

        public OcaProperty Property
        {
            get
            {
                return m_property;
            }
        }

        public object Range
        {
            get
            {
                return m_range;
            }
        }

        public bool ReadOnly
        {
            get
            {
                return m_readOnly;
            }
        }

        public unsafe global::OcaNative.OcaPropertyDescriptor* op_Implicit()
        {
            return m_native;
        }

        /// <summary>
        /// Wraps a descriptor that the native library owns (a static of its class); it is never freed.
        /// </summary>
        public static unsafe OcaPropertyDescriptor Wrap(global::OcaNative.OcaPropertyDescriptor* value)
        {
            return (OcaPropertyDescriptor)value;
        }

        /// <summary>
        /// Copies a descriptor the native library filled in (for example on the stack) into
        /// memory of its own.
        /// </summary>
        public static unsafe explicit operator OcaPropertyDescriptor(global::OcaNative.OcaPropertyDescriptor value)
        {
            global::OcaNative.OcaPropertyDescriptor* copy = (global::OcaNative.OcaPropertyDescriptor*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::OcaNative.OcaPropertyDescriptor));
            *copy = value;
            return new OcaPropertyDescriptor(copy);
        }

        public static unsafe explicit operator OcaPropertyDescriptor(global::OcaNative.OcaPropertyDescriptor* value)
        {
            OcaPropertyDescriptor rvalue = null;
            if (null != value)
            {
                rvalue = new OcaPropertyDescriptor(value);
            }

            return rvalue;
        }
    }
}

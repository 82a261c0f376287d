using System;
using System.Text;
using Oca.Occ.DataTypes;

namespace Oca.Occ.DataTypes.Framework
{
    /// <summary>
    /// Class ID: the path of an OCA class in the class tree, one field per level (OcaRoot is 1,
    /// OcaWorker 1.1, ...). Two IDs are equal when all their fields are.
    /// </summary>
    [Serializable]
    public sealed class OcaClassID : IEquatable<OcaClassID>
    {
        private OcaUint16[] m_fields;

        [NonSerialized]
        private unsafe global::OcaNative.OcaClassID* m_native;

        public OcaClassID(params OcaUint16[] fields)
        {
            if (null == fields)
            {
                throw new ArgumentNullException("fields");
            }

            m_fields = (OcaUint16[])fields.Clone();
        }

        public OcaUint16 FieldCount
        {
            get
            {
                return (OcaUint16)(ushort)m_fields.Length;
            }
        }

        public OcaUint16[] Fields
        {
            get
            {
                return (OcaUint16[])m_fields.Clone();
            }
        }

        /// <summary>
        /// The class one level up the tree, or null for a class ID of one field.
        /// </summary>
        public OcaClassID Parent
        {
            get
            {
                OcaClassID rvalue = null;
                if (m_fields.Length > 1)
                {
                    OcaUint16[] fields = new OcaUint16[m_fields.Length - 1];
                    Array.Copy(m_fields, fields, fields.Length);
                    rvalue = new OcaClassID(fields);
                }

                return rvalue;
            }
        }

        /// <summary>
        /// Reads a class ID held by a native structure: field count, then the fields.
        /// </summary>
        public static unsafe explicit operator OcaClassID(global::OcaNative.OcaClassID* value)
        {
            OcaClassID rvalue = null;
            if (null != value)
            {
                OcaUint16[] fields = new OcaUint16[value->FieldCount];
                for (int i = 0; i < fields.Length; i++)
                {
                    fields[i] = value->Fields[i];
                }

                rvalue = new OcaClassID(fields);
            }

            return rvalue;
        }

        /// <summary>
        /// The class ID as the native calls take it, made on first use.
        /// </summary>
        public unsafe global::OcaNative.OcaClassID* op_Implicit()
        {
            if (null == m_native)
            {
                m_native = (global::OcaNative.OcaClassID*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::OcaNative.OcaClassID));
                m_native->FieldCount = (ushort)m_fields.Length;
                for (int i = 0; i < m_fields.Length && i < 16; i++)
                {
                    m_native->Fields[i] = m_fields[i];
                }
            }

            return m_native;
        }

        public bool Equals(OcaClassID other)
        {
            bool rvalue = (null != (object)other) && (other.m_fields.Length == m_fields.Length);
            for (int i = 0; rvalue && i < m_fields.Length; i++)
            {
                rvalue = m_fields[i] == other.m_fields[i];
            }

            return rvalue;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as OcaClassID);
        }

        public override int GetHashCode()
        {
            int hashCode = m_fields.Length;
            foreach (OcaUint16 field in m_fields)
            {
                hashCode = (hashCode * 31) ^ field.GetHashCode();
            }

            return hashCode;
        }

        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            foreach (OcaUint16 field in m_fields)
            {
                if (text.Length > 0)
                {
                    text.Append('.');
                }

                text.Append(field.ToString());
            }

            return text.ToString();
        }
    }
}

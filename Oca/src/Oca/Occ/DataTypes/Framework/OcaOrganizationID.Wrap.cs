using System;

namespace Oca.Occ.DataTypes.Framework
{
    public partial class OcaOrganizationID
    {
        /// <summary>
        /// An organization ID is the 3-byte IEEE OUI.
        /// </summary>
        private const ushort Length = 3;

        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on. The base blob holds a copy of
        /// its bytes.
        /// </summary>
        private unsafe OcaOrganizationID(global::OcaNative.OcaOrganizationID* value)
            : base((OcaUint16)Length, Array.ConvertAll(global::OcaNative.ManagedAdditionsNative.OcaOrganizationID_GetValue(value, Length), b => (OcaUint8)b))
        {
            this.m_native = value;
        }

        public unsafe OcaOrganizationID(OcaUint8[] value)
            : base((OcaUint16)Length, value)
        {
            CreateNative(value);
        }

        private unsafe void CreateNative(OcaUint8[] value)
        {
            this.m_native = global::OcaNative.ManagedAdditionsNative.OcaOrganizationID_Create(Array.ConvertAll(value, b => (byte)b));
        }

        private unsafe void native_Dispose()
        {
            if (null != this.m_native)
            {
                global::OcaNative.ManagedAdditionsNative.OcaOrganizationID_Destroy(this.m_native);
                this.m_native = null;
            }
        }
    }
}

namespace Oca.Occ.DataTypes
{
    public sealed partial class OcaBlob
    {
        /// <summary>
        /// Copies a native blob (for example a notification's context) into one this wrapper owns.
        /// </summary>
        private unsafe OcaBlob(global::OcaNative.OcaBlob* value)
        {
            m_native = null;
            if (null != value)
            {
                m_native = global::OcaNative.ManagedAdditionsNative.OcaBlob_Create(*(byte**)((ulong)(value) + 8), *(ushort*)((ulong)(value) + 4));
            }
        }

        /// <summary>
        /// Copies a native blob handed over by value.
        /// </summary>
        public static unsafe explicit operator OcaBlob(global::OcaNative.OcaBlob value)
        {
            return new OcaBlob(&value);
        }

        ~OcaBlob()
        {
            Dispose(false);
        }

        private unsafe void CreateNative(OcaUint8[] data)
        {
            byte[] bytes = System.Array.ConvertAll(data, value => (byte)value);
            CreateNative(bytes);
        }

        /// <summary>
        /// The size is held in 16 bits, so a blob takes at most 65535 bytes.
        /// </summary>
        private unsafe void CreateNative(byte[] data)
        {
            if (data.Length > ushort.MaxValue)
            {
                throw new System.ArgumentOutOfRangeException("data");
            }
            fixed (byte* bytes = data)
            {
                m_native = global::OcaNative.ManagedAdditionsNative.OcaBlob_Create(bytes, (ushort)data.Length);
            }
        }

        private unsafe void ReleaseNative()
        {
            if (null != this.m_native)
            {
                global::OcaNative.ManagedAdditionsNative.OcaBlob_Destroy(this.m_native);
                this.m_native = null;
            }
        }
    }
}

namespace Interop.DataTypes
{
    /// <summary>
    /// This class contains methods used for unmarshalling/marshaling between unmanaged memory and the managed object system.
    /// </summary>
    internal static class NativeBlobFixedLen4Converter
    {
        public static unsafe Interop.DataTypes.OcaBlobFixedLen ConvertNativeToManaged(NativeBlob4* native)
        {
            // The length is fixed at 4; the bytes start 4 bytes into the native struct.
            Interop.DataTypes.OcaUint32 count = ((Interop.DataTypes.OcaUint32)(4u));
            return new Interop.DataTypes.OcaBlobFixedLen(((Interop.DataTypes.OcaUint16)((ushort)(4))), global::Interop.DataTypes.NativeByteArrayCopier.Copy(((byte*)((4 
                                    + ((int)(native))))), count));
        }
    }
}

namespace Oca.Occ.DataTypes
{
    /// <summary>
    /// This class contains methods used for unmarshalling/marshaling between unmanaged memory and the managed object system.
    /// </summary>
    internal static class NativeBlobFixedLen4Converter
    {
        public static unsafe Oca.Occ.DataTypes.OcaBlobFixedLen ConvertNativeToManaged(global::OcaNative.NativeBlob4* native)
        {
            // The length is fixed at 4; the bytes start 4 bytes into the native struct.
            Oca.Occ.DataTypes.OcaUint32 count = ((Oca.Occ.DataTypes.OcaUint32)(4u));
            return new Oca.Occ.DataTypes.OcaBlobFixedLen(((Oca.Occ.DataTypes.OcaUint16)((ushort)(4))), global::Oca.Occ.DataTypes.NativeByteArrayCopier.Copy(((byte*)((4 
                                    + ((int)(native))))), count));
        }
    }
}

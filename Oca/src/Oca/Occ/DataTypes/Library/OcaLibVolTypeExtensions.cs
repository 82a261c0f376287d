namespace Oca.Occ.DataTypes.Library
{
    /// <summary>
    /// The volume type as the native library calls take it.
    /// </summary>
    public static class OcaLibVolTypeExtensions
    {
        public static unsafe void* op_Implicit(this OcaLibVolType value)
        {
            return global::OcaNative.ManagedAdditionsNative.OcaLibVolType_Create((byte)value);
        }
    }
}

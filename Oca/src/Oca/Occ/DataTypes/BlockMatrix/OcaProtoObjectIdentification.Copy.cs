namespace Oca.Occ.DataTypes.BlockMatrix
{
    public partial class OcaProtoObjectIdentification
    {
        /// <summary>
        /// Copies a native value handed over by value into memory this wrapper owns.
        /// </summary>
        public static unsafe implicit operator OcaProtoObjectIdentification(global::OcaNative.OcaProtoObjectIdentification value)
        {
            global::OcaNative.OcaProtoObjectIdentification* copy = (global::OcaNative.OcaProtoObjectIdentification*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::OcaNative.OcaProtoObjectIdentification));
            *copy = value;
            return (OcaProtoObjectIdentification)copy;
        }
    }
}

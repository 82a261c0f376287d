namespace Oca.Occ.DataTypes.BlockMatrix
{
    public partial class OcaProtoPort
    {
        /// <summary>
        /// Copies a native value handed over by value into memory this wrapper owns.
        /// </summary>
        public static unsafe implicit operator OcaProtoPort(global::OcaNative.OcaProtoPort value)
        {
            global::OcaNative.OcaProtoPort* copy = (global::OcaNative.OcaProtoPort*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::OcaNative.OcaProtoPort));
            *copy = value;
            return (OcaProtoPort)copy;
        }
    }
}

namespace Oca.Occ.DataTypes.Management
{
    public partial class OcaManagerDescriptor
    {
        /// <summary>
        /// Copies a native value handed over by value into memory this wrapper owns.
        /// </summary>
        public static unsafe implicit operator OcaManagerDescriptor(global::OcaNative.OcaManagerDescriptor value)
        {
            global::OcaNative.OcaManagerDescriptor* copy = (global::OcaNative.OcaManagerDescriptor*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::OcaNative.OcaManagerDescriptor));
            *copy = value;
            return (OcaManagerDescriptor)copy;
        }
    }
}

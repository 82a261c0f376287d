namespace Oca.Occ.DataTypes.Library
{
    public partial class OcaLibParamSetAssignment
    {
        /// <summary>
        /// Copies a native value handed over by value into memory this wrapper owns.
        /// </summary>
        public static unsafe implicit operator OcaLibParamSetAssignment(global::OcaNative.OcaLibParamSetAssignment value)
        {
            global::OcaNative.OcaLibParamSetAssignment* copy = (global::OcaNative.OcaLibParamSetAssignment*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::OcaNative.OcaLibParamSetAssignment));
            *copy = value;
            return (OcaLibParamSetAssignment)copy;
        }
    }
}

namespace Oca.Occ.DataTypes.Sampling
{
    public partial class OcaMediaClockRate
    {
        /// <summary>
        /// Copies a native value handed over by value into memory this wrapper owns.
        /// </summary>
        public static unsafe implicit operator OcaMediaClockRate(global::OcaNative.OcaMediaClockRate value)
        {
            global::OcaNative.OcaMediaClockRate* copy = (global::OcaNative.OcaMediaClockRate*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::OcaNative.OcaMediaClockRate));
            *copy = value;
            return (OcaMediaClockRate)copy;
        }
    }
}

namespace Oca.Occ.DataTypes.Sampling
{
    public sealed partial class OcaMediaClockRate
    {
        /// <summary>
        /// A media clock rate from its four values (the layout the getters read: four floats from offset 4).
        /// </summary>
        public unsafe OcaMediaClockRate(Oca.Occ.DataTypes.Worker.OcaFrequency nominalRate, Oca.Occ.DataTypes.Worker.OcaFrequency pullRange, OcaFloat32 accuracy, OcaFloat32 jitterMax)
        {
            byte* memory = (byte*)global::OcaNative.NativeMethods.@new(20u);
            *(float*)(memory + 4) = (float)nominalRate;
            *(float*)(memory + 8) = (float)pullRange;
            *(float*)(memory + 12) = (float)accuracy;
            *(float*)(memory + 16) = (float)jitterMax;
            m_native = (global::OcaNative.OcaMediaClockRate*)memory;
        }
    }
}

using System;
using System.Linq;

namespace Oca.Occ.DataTypes.Worker
{
    public sealed partial class OcaTransferFunction
    {
        /// <summary>
        /// Builds the native transfer function from the three lists the deserialization
        /// constructor read.
        /// </summary>
        public unsafe void OnDeserialization(object sender)
        {
            float[] frequency = m_frequency.Select(value => (float)value).ToArray();
            float[] amplitude = m_amplitude.Select(value => (float)value).ToArray();
            float[] phase = m_phase.Select(value => (float)value).ToArray();
            m_native = global::OcaNative.ManagedAdditionsNative.OcaTransferFunction_Create(frequency, amplitude, phase);
        }
    }
}

/*
 * Hands a managed list of media clock rates to the native construction parameters as an array of
 * native pointers.
 */
using System;
using System.Collections.ObjectModel;

namespace Oca.Occ.ConstructionParameters.Agents
{
    public partial class OcaMediaClockConstructionParameters
    {
        /// <summary>
        /// Writes the supported rates into the native structure's rate list.
        /// </summary>
        private unsafe void SetRatesSupported(ReadOnlyCollection<Oca.Occ.DataTypes.Sampling.OcaMediaClockRate> ratesSupported)
        {
            // One native pointer per rate, in the same order; an empty collection gives an empty
            // array.
            IntPtr[] rates = new IntPtr[ratesSupported.Count];
            for (int i = 0; i < rates.Length; i++)
            {
                rates[i] = (IntPtr)ratesSupported[i].op_Implicit();
            }
            global::OcaNative.ManagedAdditionsNative.OcaMediaClockConstructionParameters_SetRatesSupported(this.Native, rates);
            // Keeps the rate wrappers reachable until the native call has used their pointers.
            GC.KeepAlive(ratesSupported);
        }
    }
}

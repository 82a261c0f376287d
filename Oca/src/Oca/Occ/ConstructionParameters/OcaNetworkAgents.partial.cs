/*
 * Ties the Dante-specific native construction parameters into the base class chain by exposing
 * them as the root parameter pointer, and routes finalization to Finalize_Nn.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;

namespace Oca.Occ.ConstructionParameters
{
namespace Agents
{
    /// <summary>
    /// Defines parameters for OcaNetworkDante constructor
    /// </summary>
    [Serializable]
    public partial class OcaNetworkDanteConstructionParameters : OcaNetworkConstructionParameters
    {
        protected override unsafe global::OcaNative.OcaRootConstructionParameters* Native
        {
            get
            {
                // Upcasts the Dante pointer so that base class accessors, which cast Native back
                // to their own structure types, all address the same native block.
                return (global::OcaNative.OcaRootConstructionParameters*) m_native;
            }
        }

        private unsafe global::OcaNative.OcaNetworkDanteConstructionParameters* m_native;

        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the finalizer path, where disposing is false, does any work.
            if(!disposing)
            {
                Finalize_Nn();
            }
        }

        ~OcaNetworkDanteConstructionParameters()
        {
            Dispose(false);
        }
    } // partial class OcaNetworkDanteConstructionParameters
} // namespace Agents
} // namespace Oca.Occ.ConstructionParameters

/*
 * Deletes the native object behind m_native once and then nulls the field, so a repeated call does
 * nothing.
 */
namespace Oca.Occ.ConstructionParameters.Agents
{
    public partial class OcaNetworkDanteConstructionParameters
    {
        private unsafe void Finalize_Nn()
        {
            if (null != this.m_native)
            {
                global::OcaNative.Module1.delete(this.m_native);
                this.m_native = null;
            }
        }
    }
}

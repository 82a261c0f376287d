/*
 * Returns the held native PTP seconds pointer for native calls.
 */
namespace Oca.Occ.DataTypes.Clocking
{
    public sealed unsafe partial class OcaPTPSeconds
    {
        public global::OcaNative.OcaPTPSeconds* op_Implicit()
        {
            return m_native;
        }
    }
}

/*
 * Byte codes for power supply state; zero, the default value, means off.
 */
namespace Oca.Occ.DataTypes.Management
{
    public enum OcaPowerSupplyState : byte
    {
        Off = 0,
        Unavailable = 1,
        Available = 2,
        Active = 3
    }
}

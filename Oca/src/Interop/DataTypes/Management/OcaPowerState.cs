/*
 * Byte codes for power state; zero means none, then working, standby and off.
 */
namespace Oca.Occ.DataTypes.Management
{
    public enum OcaPowerState : byte
    {
        None = 0,
        Working = 1,
        Standby = 2,
        Off = 3
    }
}

/*
 * Byte codes for kinds of power supply; zero means none.
 */
namespace Oca.Occ.DataTypes.Management
{
    public enum OcaPowerSupplyType : byte
    {
        None = 0,
        Mains = 1,
        Battery = 2,
        Phantom = 3,
        Solar = 4
    }
}

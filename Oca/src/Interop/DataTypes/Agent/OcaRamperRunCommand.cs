/*
 * Byte codes for commands sent to a ramper; zero means no command.
 */
namespace Oca.Occ.DataTypes.Agent
{
    public enum OcaRamperRunCommand : byte
    {
        None = 0,
        Enable = 1,
        Start = 2,
        Halt = 3,
        Disable = 4
    }
}

/*
 * Byte codes for ramper states; zero, the default value, means not initialized.
 */
namespace Oca.Occ.DataTypes.Agent
{
    public enum OcaRamperState : byte
    {
        NotInitialized = 0,
        Initialized = 1,
        Scheduled = 2,
        Enabled = 3,
        Ramping = 4
    }
}

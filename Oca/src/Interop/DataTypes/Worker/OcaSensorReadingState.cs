/*
 * Byte codes for sensor reading state; None and Unknown share zero, so they cannot be told apart.
 */
namespace Oca.Occ.DataTypes.Worker
{
    public enum OcaSensorReadingState : byte
    {
        None = 0,
        Unknown = 0,
        Valid = 1,
        Underrange = 2,
        Overrange = 3,
        Error = 4
    }
}

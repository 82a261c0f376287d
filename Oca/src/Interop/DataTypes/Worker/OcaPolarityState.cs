/*
 * Byte codes for polarity state; zero means neither inverted nor non-inverted.
 */
namespace Oca.Occ.DataTypes.Worker
{
    public enum OcaPolarityState : byte
    {
        None = 0,
        NonInverted = 1,
        Inverted = 2
    }
}

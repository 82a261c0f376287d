/*
 * Byte codes for level detection laws, RMS or peak; zero means none.
 */
namespace Oca.Occ.DataTypes.Worker
{
    public enum OcaLevelDetectionLaw : byte
    {
        None = 0,
        RMS = 1,
        Peak = 2
    }
}

/*
 * Byte codes for filter passbands; zero means none.
 */
namespace Oca.Occ.DataTypes.Worker
{
    public enum OcaFilterPassband : byte
    {
        None = 0,
        HiPass = 1,
        LowPass = 2,
        BandPass = 3,
        BandReject = 4,
        AllPass = 5
    }
}

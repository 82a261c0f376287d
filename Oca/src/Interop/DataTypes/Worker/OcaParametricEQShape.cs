/*
 * Byte codes for parametric EQ shapes; zero means none, one through eight name filter types, and
 * nine through twelve tone controls.
 */
namespace Oca.Occ.DataTypes.Worker
{
    public enum OcaParametricEQShape : byte
    {
        None = 0,
        Peq = 1,
        LowShelv = 2,
        HighShelv = 3,
        LowPass = 4,
        HighPass = 5,
        BandPass = 6,
        AllPass = 7,
        Notch = 8,
        ToneControlLowFixed = 9,
        ToneControlLowSliding = 10,
        ToneControlHighFixed = 11,
        ToneControlHighSliding = 12
    }
}

namespace Oca.Occ.DataTypes.EventSubscription
{
    /// <summary>
    /// Parts of a media connector that a change notification names.
    /// </summary>
    [System.Flags]
    public enum OcaMediaConnectorElement : ushort
    {
        PinMap = 0x0001,
        Connection = 0x0002,
        Coding = 0x0004,
        AlignmentLevel = 0x0008,
        AlignmentGain = 0x0010
    }
}

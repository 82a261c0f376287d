namespace Ixdalin.Omneo.DataTypes
{
    /// <summary>
    /// The kinds of OMNEO device a network object announces: the device role and the Ethernet
    /// features of its switch.
    /// </summary>
    public enum OmneoDeviceType
    {
        Unknown = 0,
        Node = 1,
        Nap = 2,
        Amplifier = 3,
        EthernetNoRapid = 4,
        EthernetSimpleTransparentClock = 5,
        EthernetRapidSpanningTree = 6,
        EthernetGlitchFreeAudio = 7
    }
}

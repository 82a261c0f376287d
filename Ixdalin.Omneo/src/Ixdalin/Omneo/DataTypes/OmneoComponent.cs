namespace Ixdalin.Omneo.DataTypes
{
    /// <summary>
    /// OMNEO firmware components. The values are shared with OcaComponent and OcpComponent, which
    /// callers cast to and from.
    /// </summary>
    public enum OmneoComponent : ushort
    {
        HostProcessor = 1,
        ApplicationProcessorBootloader = 2,
        GuiProcessor1 = 3,
        VIDEO_IO = 4,
        ZYNQ = 5
    }
}

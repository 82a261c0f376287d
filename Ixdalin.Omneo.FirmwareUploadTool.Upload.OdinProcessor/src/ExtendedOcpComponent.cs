namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.OdinProcessor
{
    /// <summary>
    /// The list of ANTS OCP component numbers.
    /// Added to support the Odin Client since the
    /// OCP library doesn't support it yet.
    /// </summary>
    internal enum ExtendedOcpComponent
    {
        /// <summary>
        /// Extra component number for the client firmware part, beyond the library's set.
        /// </summary>
        OdinClient = 300

    }
}

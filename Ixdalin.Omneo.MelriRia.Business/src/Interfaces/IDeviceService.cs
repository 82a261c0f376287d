namespace Ixdalin.Omneo.MelriRia.Business.Interfaces
{
    /// <summary>
    /// Marks the service that adds and removes discovered devices.
    /// </summary>
    public interface IDeviceService
    {
    }
}

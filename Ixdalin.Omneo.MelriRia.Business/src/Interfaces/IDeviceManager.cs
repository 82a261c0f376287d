namespace Ixdalin.Omneo.MelriRia.Business.Interfaces
{
    /// <summary>
    /// Marks the manager that holds the device proxies.
    /// </summary>
    public interface IDeviceManager
    {
    }
}

namespace Oca.Occ.ControlClasses.Managers
{
    public partial class OcaNetworkManager
    {
        /// <summary>
        /// The native network manager belongs to the native library (Native fetches it each time),
        /// so this wrapper holds nothing to free.
        /// </summary>
        private void ReleaseNative()
        {
        }
    }
}

/*
 * Read-only pair of a host adapter's display description and DNS suffix, stored per interface
 * index when local adapters are enumerated.
 */
namespace Ixdalin.Praesensa.NetworkConfigurator.Library
{
    public class NetworkInfo
    {
        private string _description = "";
        private string _dnsSuffix = "";

        public NetworkInfo(string description, string dnsSuffix)
        {
            _description = description;
            _dnsSuffix = dnsSuffix;
        }

        public string Description { get { return _description; } }
        public string DnsSuffix { get { return _dnsSuffix; } }
    }
}

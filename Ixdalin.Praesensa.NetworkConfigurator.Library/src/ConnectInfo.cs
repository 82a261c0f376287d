/*
 * Holds a device's hostname and model identifier, set once through the constructor and then only
 * read through getters.
 */
namespace Ixdalin.Praesensa.NetworkConfigurator.Library
{
    public class ConnectInfo
    {
        private string _hostname = "";
        private string _modelGUID = "";

        public ConnectInfo(string hostname, string modelGUID)
        {
            _hostname = hostname;
            _modelGUID = modelGUID;
        }

        public string Hostname { get { return _hostname; } }
        public string ModelGUID { get { return _modelGUID; } }
    }
}

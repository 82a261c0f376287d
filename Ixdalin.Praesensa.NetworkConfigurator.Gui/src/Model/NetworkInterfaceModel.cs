using Ixdalin.Praesensa.NetworkConfigurator.Gui.ViewModel;

namespace Ixdalin.Praesensa.NetworkConfigurator.Gui.Model
{
    /// <summary>
    /// Contains all information about a single IP address of a praesensa device.
    /// </summary>
    public class NetworkInterfaceModel : ViewModelBase
    {
        /// <summary>
        /// Gets and sets the discription of this interface.
        /// </summary>
        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }
        private string _description;

        /// <summary>
        /// Sets and returns the network interfaces
        /// </summary>
        public Library.NetworkInterface NetworkInterface
        {
            get => _networkInterface;
            set
            {
                _networkInterface = value;
                OnPropertyChanged(nameof(NetworkInterface));
            }
        }
        private Library.NetworkInterface _networkInterface;

        /// <summary>
        /// Creates a new instance of <see cref="NetworkInterfaceModel"/>.
        /// </summary>
        /// <param name="networkInterface"></param>
        public NetworkInterfaceModel(Library.NetworkInterface networkInterface)
        {
            NetworkInterface = networkInterface;
            // Starts as an empty string rather than null, so bindings show nothing.
            Description = string.Empty;
        }

        /// <summary>
        /// This is a kind of copy constructor. It crests a new instance that contains all informations from another instance.
        /// </summary>
        /// <param name="networkInterfaceModel"></param>
        public NetworkInterfaceModel(NetworkInterfaceModel networkInterfaceModel)
        {
            // The description string is shared, which is harmless because strings are immutable.
            Description = networkInterfaceModel.Description;
            // The wrapped interface is copied too, so editing the copy does not change the source
            // model.
            NetworkInterface = new Library.NetworkInterface(networkInterfaceModel.NetworkInterface);
        }
    }
}

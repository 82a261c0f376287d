using System.Net.NetworkInformation;
using System.Windows.Forms;
using Oca.Occ.DataTypes.Framework;

namespace Ixdalin.Omneo.Arni.Interfaces
{
    /// <summary>
    /// The <see cref="IArniControllerFactory"/> interface specifies the interface required by instances of 
    /// <see cref="IArniController"/> to do things which require side-effect based interaction.  Any platform
    /// specific task which needs caller integration will make use of this interface.
    /// </summary>
    public interface IArniControllerFactory
    {
        /// <summary>
        /// Determines the containing NIC to bind to, and returns the index.
        /// </summary>
        /// <param name="selectedIndexName">(out) The name of the index NIC that will be selected.</param>
        /// <param name="dnsSuffix">(out) Contains the DNS (domain) name suffix of that adapter.</param>
        /// <param name="unicastAddresses">(out) The set of unicast address information of the selected NIC.</param>
        /// <returns>The interface index</returns>
        int GetNetworkInterfaceIndex(out string selectedIndexName, out string dnsSuffix,
                                            out UnicastIPAddressInformationCollection unicastAddresses);

        /// <summary>
        /// Creates a class instance which inherits from <see cref="IArniController"/>.
        /// </summary>
        /// <param name="networkONo">The network object number to create an ARNI Configuration Controller for
        /// </param>
        /// <returns>A new instance of an IArniController.</returns>
        IArniController CreateArniController(OcaONo networkONo);
        /// <summary>
        /// Creates a class instance which inherits from <see cref="IArniDevice"/>.
        /// </summary>
        /// <returns>A new instance of an IArniDevice.</returns>
        IArniDevice CreateArniDevice();

        /// <summary>
        /// Proxy to Message Box Show.
        /// </summary>
        /// <param name="text">Error Text</param>
        /// <param name="icon">Message Box Icon</param>
        void ShowMessage(string text, MessageBoxIcon icon);
    }
}

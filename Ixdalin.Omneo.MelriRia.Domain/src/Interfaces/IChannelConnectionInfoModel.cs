using Ixdalin.Omneo.MelriRia.Domain.Enums;

namespace Ixdalin.Omneo.MelriRia.Domain.Interfaces
{
    /// <summary>
    /// Connection information model of the transmit and receive channels.
    /// </summary>
    public interface IChannelConnectionInfoModel
    {
        /// <summary>
        /// Gets the type of the connection.
        /// </summary>
        /// <value>The type of the connection.</value>
        ConnectionType ConnectionType { get; }

        /// <summary>
        /// Gets the state of the routing.
        /// </summary>
        /// <value>The state of the routing.</value>
        RoutingStates RoutingState { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is secure.
        /// </summary>
        /// <value><c>true</c> if this instance is secure; otherwise, <c>false</c>.</value>
        bool SecureConnection { get; }
        
    }

}

using System;

namespace Ixdalin.Omneo.MelriRia.Domain.Interfaces
{
    /// <summary>
    /// The channel model interface.
    /// </summary>
    public interface IChannelModel
    {
        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
        string Label { get; set; }

        /// <summary>
        /// Gets the unique reference id.
        /// </summary>
        /// <value>The reference id.</value>
        Guid ReferenceId { get; }

        /// <summary>
        /// Gets the device reference id.
        /// </summary>
        /// <value>The device reference id.</value>
        Guid DeviceReferenceId { get; }

        /// <summary>
        /// Gets the channel position.
        /// </summary>
        /// <value>The channel position.</value>
        ushort ChannelPosition { get; }
    }
}
